using Android.OS;
using Android.Views;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Infrastructure;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Base of the full screens shown as a modal over the screen that opened them: Done sits in the
    /// options menu, back cancels, and the result goes back to the opener through the screen's
    /// navigation data.
    /// </summary>
    public abstract class BaseModalActivity : BaseActivity, IModalAdapter
    {
        private bool enableDone = true;
        private Action done;
        private Func<Task> doneAsync;

        protected NavigationData Navigation => NavigationData.For(Intent);

        protected T GetOptions<T>()
            where T : class, IControllerOptions => Navigation.GetOptions<T>();

        protected T GetData<T>() => Navigation.GetData<T>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetupActionBar(true);
        }

        public Action Done
        {
            protected get => done;
            set
            {
                done = value;
                InvalidateOptionsMenu();
            }
        }

        public Func<Task> DoneAsync
        {
            protected get => doneAsync;
            set
            {
                doneAsync = value;
                InvalidateOptionsMenu();
            }
        }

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
            var item = menu.FindItem(Resource.Id.action_done);
            item.SetVisible(DoneInMenu && (Done != null || DoneAsync != null));
            item.SetEnabled(enableDone);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// False where the layout holds its own Done button.
        /// </summary>
        protected virtual bool DoneInMenu => true;

        /// <summary>
        /// Done of a button of the layout: the controller's Done handlers, when Done is enabled.
        /// </summary>
        protected Task OnDone()
        {
            if (!enableDone)
            {
                return Task.CompletedTask;
            }

            Done?.Invoke();
            return DoneAsync.SafeInvokeAsync();
        }

        /// <summary>
        /// Cancel of a button of the layout, as back.
        /// </summary>
        protected void OnCancel() => OnBackPressed();

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_done && enableDone)
            {
                Done?.Invoke();
                DoneAsync.SafeInvokeAsync();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Back runs the controller's cancel; without one the screen closes with no result.
        /// </summary>
        public override async void OnBackPressed()
        {
            if (Cancel == null && CancelAsync == null)
            {
                CancelAndDismiss();
                return;
            }

            Cancel?.Invoke();
            await CancelAsync.SafeInvokeAsync();
        }

        public virtual void SuccessAndDismiss(object returnValue)
        {
            Navigation.SetResult(returnValue);
            Finish();
        }

        public void CancelAndDismiss()
        {
            Navigation.SetResult(null);
            Finish();
        }
    }
}
