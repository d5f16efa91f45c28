using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// A delivery's step that requests a guide number for its returned assets: the request button
    /// sends it (while the network is there) and goes on to the wait.
    /// </summary>
    [Activity]
    public class RequestGuideNumberForReturnedAssetsActivity : BaseActionActivity, IRequestGuideNumberForReturnedAssetsAdapter
    {
        private Func<Task> requestGuideNumber;
        private string warningMessage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.request_guide_number);
            FindViewById<Button>(Resource.Id.request_guide_number_button).Click += async (_, _) => await requestGuideNumber.SafeInvokeAsync();
            RequestGuideNumberForReturnedAssetsController.Create(this);
        }

        public string Instructions
        {
            set => FindViewById<TextView>(Resource.Id.request_guide_number_instructions).SetTextAndVisibility(value);
        }

        public Func<Task> RequestGuideNumber
        {
            set => requestGuideNumber = value;
        }

        public bool CanRequestGuideNumber
        {
            set => FindViewById<Button>(Resource.Id.request_guide_number_button).Enabled = value;
        }

        public string WarningMessage
        {
            get => warningMessage;
            set
            {
                warningMessage = value;
                FindViewById<TextView>(Resource.Id.request_guide_number_warning).SetTextAndVisibility(value);
            }
        }
    }

    /// <summary>
    /// A delivery's step that waits for the requested guide number: its timer has the controller ask
    /// for it while the screen shows; the number (or the contingency number entered with the button)
    /// shows under its name, with when it was last asked for and will be next.
    /// </summary>
    [Activity]
    public class AwaitRequestedGuideNumberResponseActivity : BaseActionActivity, IAwaitRequestedGuideNumberResponseAdapter
    {
        /// <summary>
        /// The first id of the conditional menu items.
        /// </summary>
        private const int ConditionalMenuItemId = 100;

        private readonly List<ConditionalMenuItem> conditionalMenuItems = new List<ConditionalMenuItem>();
        private Func<Task> enterEditContingencyNumber;
        private Func<Task> onTimerElapsed;
        private System.Threading.Timer timer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.await_guide_number);
            FindViewById<Button>(Resource.Id.await_guide_number_contingency).Click += async (_, _) => await enterEditContingencyNumber.SafeInvokeAsync();
            AwaitRequestedGuideNumberResponseController.Create(this);
        }

        protected override void OnResume()
        {
            base.OnResume();
            var interval = AwaitRequestedGuideNumberResponseController.PollingInterval;
            timer = new System.Threading.Timer(_ => RunOnUiThread(async () => await onTimerElapsed.SafeInvokeAsync()), null, interval, interval);
        }

        protected override void OnPause()
        {
            timer?.Dispose();
            timer = null;
            base.OnPause();
        }

        public string Subtitle
        {
            set => FindViewById<TextView>(Resource.Id.await_guide_number_subtitle).SetTextAndVisibility(value);
        }

        public string Instructions
        {
            set
            {
                FindViewById<TextView>(Resource.Id.await_guide_number_instructions).SetTextAndVisibility(value);
                InvalidateOptionsMenu();
            }
        }

        public string LastChecked
        {
            set => SetLabelled(Resource.Id.await_guide_number_last_checked, Resource.String.guide_number_last_checked, value);
        }

        public string NextCheck
        {
            set => SetLabelled(Resource.Id.await_guide_number_next_check, Resource.String.guide_number_next_check, value);
        }

        public void ShowGuideNumberResult(string label, string value) =>
            FindViewById<TextView>(Resource.Id.await_guide_number_result).SetTextAndVisibility(label.HasValue() ? $"{label}: {value}" : value);

        public void HideGuideNumberResult() => FindViewById<TextView>(Resource.Id.await_guide_number_result).SetTextAndVisibility(null);

        public Func<Task> EnterEditContingencyNumber
        {
            set => enterEditContingencyNumber = value;
        }

        public Func<Task> OnTimerElapsed
        {
            set => onTimerElapsed = value;
        }

        public void AddConditionalMenuItem(ConditionalMenuItem menuItem)
        {
            conditionalMenuItems.Add(menuItem);
            InvalidateOptionsMenu();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            for (var i = 0; i < conditionalMenuItems.Count; i++)
            {
                menu.Add(0, ConditionalMenuItemId + i, 0, conditionalMenuItems[i].Label)
                    .SetEnabled(conditionalMenuItems[i].ShouldEnableMenuItem?.Invoke() ?? true);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var index = item.ItemId - ConditionalMenuItemId;
            if (index < 0 || index >= conditionalMenuItems.Count)
            {
                return base.OnOptionsItemSelected(item);
            }

            conditionalMenuItems[index].MenuAction?.Invoke();
            return true;
        }

        /// <summary>
        /// A value after its label; no value hides it.
        /// </summary>
        private void SetLabelled(int viewId, int labelId, string value) =>
            FindViewById<TextView>(viewId).SetTextAndVisibility(value.HasValue() ? $"{Resources.GetString(labelId)}: {value}" : null);
    }
}
