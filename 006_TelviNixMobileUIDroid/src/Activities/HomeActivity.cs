using Android.App;
using Android.OS;
using Android.Widget;
using AndroidX.ViewPager2.Widget;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The home screen: pages of actions to start, a sync button and a warning line, with the drawer
    /// (HomeDrawerFragment) beside them.
    /// </summary>
    [Activity]
    public class HomeActivity : BaseActivity, IHomeAdapter
    {
        private Func<MobileAction, Task> startWorkflow;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.home);
            FindViewById<Button>(Resource.Id.home_sync_button).Click += (_, _) => SyncFromHome?.Invoke();
            InitializeAsync = SyncThenInitializeAsync;
        }

        /// <summary>
        /// The home screen lists the actions of the reference database: when the databases are missing or out of
        /// date they are updated first (on the first start after signing in, this installs them). Without them the
        /// user goes back to the login screen.
        /// </summary>
        private async Task SyncThenInitializeAsync()
        {
            var databaseManager = IoC.Resolve<IDatabaseManager>();
            if (databaseManager.ShouldUpdate())
            {
                var synced = new TaskCompletionSource<object>();
                DialogResultCallback = result => synced.TrySetResult(result);
                new DatabaseSyncFragment().Show(SupportFragmentManager, nameof(DatabaseSyncFragment));
                await synced.Task;
            }

            if (!databaseManager.DatabasesInstalled)
            {
                await NavigationProvider.Logout();
                return;
            }

            HomeController.Create(this);
            SupportFragmentManager.BeginTransaction().Add(Resource.Id.home_drawer, new HomeDrawerFragment(), "drawer").Commit();
            await InitializeAsync();
        }

        private ViewPager2 ActionPager => FindViewById<ViewPager2>(Resource.Id.home_action_pager);

        public IList<HomeActionPage> ActionPages
        {
            set => ActionPager.Adapter = new HomeActionPagerAdapter(this, value, action => startWorkflow?.Invoke(action) ?? Task.CompletedTask);
        }

        public string WarningMessage
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.home_warning).SetTextAndVisibility(value));
        }

        public bool SyncEnabledHome
        {
            set => FindViewById<Button>(Resource.Id.home_sync_button).Enabled = value;
        }

        public int ActionPageIndex
        {
            get => ActionPager.CurrentItem;
            set => ActionPager.CurrentItem = value;
        }

        public Func<MobileAction, Task> StartWorkflow
        {
            set => startWorkflow = value;
        }

        public Action SyncFromHome { protected get; set; }

        public Action OnSync { get; set; }

        public Action RequestSync { get; set; }

        /// <summary>
        /// Checks for orders pushed to this device; the push message service calls it.
        /// </summary>
        public Action CheckForPushedOrders { get; set; }

        /// <summary>
        /// Opens this app's page in the app store so the user can update.
        /// </summary>
        public void RedirectToAppStore()
        {
            NavigationProvider.OpenHyperlink(this, "market://details?id=" + PackageName);
        }
    }
}
