using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The app's commit log (from the settings' secret-mode debug menu), shown once the support
    /// password is given; the log comes zipped with the app's assets.
    /// </summary>
    [Activity]
    public class CommitLogActivity : BaseModalActivity, ICommitLogAdapter
    {
        private Func<Task> showLogClicked;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.commit_log);
            FindViewById<Button>(Resource.Id.commit_log_show).Click += async (_, _) => await showLogClicked.SafeInvokeAsync();
            CommitLogController.Create(this);
        }

        public string Password => FindViewById<EditText>(Resource.Id.commit_log_password).Text;

        public Func<Task> ShowLogClicked
        {
            set => showLogClicked = value;
        }

        public string CommitLog
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.commit_log_text).Text = value);
        }

        public Stream CommitLogZipStream => Assets.Open("CommitLog.zip");

        public bool ShowPassword
        {
            set => RunOnUiThread(() => FindViewById<LinearLayout>(Resource.Id.commit_log_password_row).SetVisibility(value));
        }

        public bool ShowLog
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.commit_log_text).SetVisibility(value));
        }
    }
}
