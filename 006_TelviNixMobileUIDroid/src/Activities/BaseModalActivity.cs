using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Infrastructure;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Base of the modal screens that close themselves on a choice: the result goes to whoever
    /// opened the screen; back runs the controller's Cancel, or closes without a result.
    /// </summary>
    public abstract class BaseModalActivity : BaseActivity, IModalAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetupActionBar(true);
        }

        public Action Done { protected get; set; }

        public Func<Task> DoneAsync { protected get; set; }

        public Action Cancel { protected get; set; }

        public Func<Task> CancelAsync { protected get; set; }

        public bool EnableDone { protected get; set; }

        public string ViewTitle
        {
            set => SupportActionBar.Title = value;
        }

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
