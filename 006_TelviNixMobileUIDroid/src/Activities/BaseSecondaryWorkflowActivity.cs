using Android.OS;
using Android.Views;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Infrastructure;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Base of the screens of a secondary workflow (a short run of screens that returns one result
    /// to the screen that started it). The Next/Done button sits in the options menu; back cancels the
    /// whole workflow once ValidateCancelAsync agrees.
    /// </summary>
    public abstract class BaseSecondaryWorkflowActivity : BaseActivity, ISecondaryWorkflowAdapter
    {
        private Func<Task> next;
        private string nextLabel;
        private bool canContinue = true;

        public SecondaryWorkflow Workflow => NavigationData.For(Intent).Workflow;

        public Func<Task<bool>> ValidateCancelAsync { protected get; set; }

        public Func<Task> Next
        {
            set
            {
                next = value;
                InvalidateOptionsMenu();
            }
        }

        public string NextLabel
        {
            set
            {
                nextLabel = value;
                InvalidateOptionsMenu();
            }
        }

        public bool CanContinue
        {
            get => canContinue;
            set
            {
                canContinue = value;
                InvalidateOptionsMenu();
            }
        }

        public string ViewTitle
        {
            set => SupportActionBar.Title = value;
        }

        public void UpdateRightNavigationBarButton(string nextLabel, bool isLastView)
        {
            NextLabel = nextLabel;
        }

        /// <summary>
        /// Ends the workflow with the given result.
        /// </summary>
        public virtual void SuccessAndDismiss(object returnValue)
        {
            NavigationProvider.FinishSecondaryWorkflow(this, returnValue);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetupActionBar(true);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.secondary_workflow, menu);
            var item = menu.FindItem(Resource.Id.action_next);
            item.Title = nextLabel;
            item.SetVisible(next != null);
            item.SetEnabled(canContinue);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_next && next != null && canContinue)
            {
                next();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override async void OnBackPressed()
        {
            if (ValidateCancelAsync == null || await ValidateCancelAsync())
            {
                NavigationProvider.FinishSecondaryWorkflow(this, null);
            }
        }
    }
}
