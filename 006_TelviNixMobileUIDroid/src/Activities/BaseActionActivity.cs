using Android.OS;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Base of the screens of a workflow action: the action bar names the action, and the bottom
    /// action bar holds Previous (left) and Next (right). Back goes to the previous step, or shows
    /// why it cannot.
    /// </summary>
    public abstract class BaseActionActivity : BaseActivity, IActionAdapter
    {
        private Func<Task> next;
        private Func<Task> previous;
        private string nextLabel;
        private bool canContinue = true;

        public BaseAction Action => AppData.CurrentAction;

        public string ActionName
        {
            set => SupportActionBar.Title = value;
        }

        public Func<Task> Next
        {
            set
            {
                next = value;
                UpdateBottomActionBar();
            }
        }

        public Func<Task> Previous
        {
            set
            {
                previous = value;
                UpdateBottomActionBar();
            }
        }

        public string NextLabel
        {
            set
            {
                nextLabel = value;
                UpdateBottomActionBar();
            }
        }

        public bool CanContinue
        {
            get => canContinue;
            set
            {
                canContinue = value;
                UpdateBottomActionBar();
            }
        }

        public Action SaveCrashRecovery { protected get; set; }

        public string GoBackErrorMessage { protected get; set; }

        private BottomActionBar BottomActionBar => FindViewById<BottomActionBar>(Resource.Id.bottomActionBar);

        /// <summary>
        /// Puts Previous and Next on the bottom action bar, when the layout has one.
        /// </summary>
        private void UpdateBottomActionBar()
        {
            var bar = BottomActionBar;
            if (bar == null)
            {
                return;
            }

            bar.SetAction(BottomActionBarSide.Left, Localization.LocalizableStrings.MenuPrevious, previous);
            bar.SetAction(BottomActionBarSide.Right, nextLabel ?? Localization.LocalizableStrings.MenuNext, next);
            bar.SetEnabled(BottomActionBarSide.Right, canContinue);
        }

        public override void SetContentView(int layoutResId)
        {
            base.SetContentView(layoutResId);
            UpdateBottomActionBar();
        }

        protected override void OnPause()
        {
            SaveCrashRecovery?.Invoke();
            base.OnPause();
        }

        public override async void OnBackPressed()
        {
            if (previous != null)
            {
                await previous();
            }
            else if (GoBackErrorMessage.HasValue())
            {
                ShowToast(GoBackErrorMessage);
            }
            else
            {
                base.OnBackPressed();
            }
        }
    }
}
