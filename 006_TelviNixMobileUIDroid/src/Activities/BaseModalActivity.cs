using Android.OS;
using Android.Views;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Infrastructure;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Base of the full screens shown as modals (ShowModal): Done sits in the options menu while the
    /// controller gives it a handler, back cancels, and the result goes to whoever opened the screen.
    /// </summary>
    public abstract class BaseModalActivity : BaseActivity, IModalAdapter
    {
        private bool enableDone = true;

        /// <summary>
        /// What the screen was opened with.
        /// </summary>
        protected NavigationData Navigation => NavigationData.For(Intent);

        protected T GetOptions<T>()
            where T : class, IControllerOptions => Navigation.GetOptions<T>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetupActionBar(true);
        }

        private Action done;
        private Func<Task> doneAsync;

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

        public virtual string ViewTitle
        {
            set => SupportActionBar.Title = value;
        }

        /// <summary>
        /// Runs the controller's Done handlers, when Done is enabled.
        /// </summary>
        protected async Task OnDone()
        {
            if (!enableDone)
            {
                return;
            }

            Done?.Invoke();
            if (DoneAsync != null)
            {
                await DoneAsync();
            }
        }

        /// <summary>
        /// The controller's Cancel handlers, or else the screen closes without a result.
        /// </summary>
        protected async Task OnCancel()
        {
            if (Cancel == null && CancelAsync == null)
            {
                CancelAndDismiss();
                return;
            }

            Cancel?.Invoke();
            if (CancelAsync != null)
            {
                await CancelAsync();
            }
        }

        /// <summary>
        /// False where the layout holds its own Done button.
        /// </summary>
        protected virtual bool DoneInMenu => true;

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            if (DoneInMenu && (Done != null || DoneAsync != null))
            {
                MenuInflater.Inflate(Resource.Menu.modal, menu);
                menu.FindItem(Resource.Id.action_done).SetEnabled(enableDone);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_done)
            {
                _ = OnDone();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override async void OnBackPressed() => await OnCancel();

        public void SuccessAndDismiss(object returnValue)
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
