using Android.OS;
using Android.Views;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Infrastructure;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Base of the full screens shown modally (ShowModal): Done sits in the options menu, back
    /// cancels, and the result goes to the screen that opened it.
    /// </summary>
    public abstract class BaseModalActivity : BaseActivity, IModalAdapter
    {
        private bool enableDone = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetupActionBar(true);
        }

        /// <summary>
        /// The options the navigation provider passed to this screen.
        /// </summary>
        protected T GetOptions<T>()
            where T : class, Controllers.Options.IControllerOptions => NavigationData.For(Intent).GetOptions<T>();

        /// <summary>
        /// The data the navigation provider passed to this screen.
        /// </summary>
        protected T GetData<T>() => NavigationData.For(Intent).GetData<T>();

        public Action Done { protected get; set; }

        public Func<Task> DoneAsync { protected get; set; }

        public Action Cancel { protected get; set; }

        public Func<Task> CancelAsync { protected get; set; }

        public bool EnableDone
        {
            set
            {
                enableDone = value;
                InvalidateOptionsMenu();
            }
        }

        public string ViewTitle
        {
            set => SupportActionBar.Title = value;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.modal, menu);
            menu.FindItem(Resource.Id.action_done).SetEnabled(enableDone);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_done && enableDone)
            {
                Done?.Invoke();
                DoneAsync?.Invoke();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            if (Cancel != null || CancelAsync != null)
            {
                Cancel?.Invoke();
                CancelAsync?.Invoke();
            }
            else
            {
                CancelAndDismiss();
            }
        }

        public void SuccessAndDismiss(object returnValue)
        {
            NavigationData.For(Intent).SetResult(returnValue);
            Finish();
        }

        public void CancelAndDismiss()
        {
            NavigationData.For(Intent).SetResult(null);
            Finish();
        }
    }
}
