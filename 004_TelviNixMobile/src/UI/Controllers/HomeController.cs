using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Messages;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Services;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// The home screen: shows the action pages and starts the chosen action. Each time the screen
    /// is shown with no action running it starts an action handed over by another action, resumes
    /// an action paused for a child action, and runs the database syncs other screens asked for.
    /// An action left by a crash is resumed when the screen opens.
    /// </summary>
    public class HomeController : BaseController<IHomeAdapter, HomeController>
    {
        private readonly INavigationProvider navigationProvider;
        private readonly AppData appData;
        private readonly MessageQueue messageQueue;
        private readonly LookupRepository lookupRepository;
        private readonly UnfinishedActionStack unfinishedActionStack;
        private readonly CrashRecoveryCache crashRecoveryCache;
        private readonly IGeolocationServiceFactory geolocationServiceFactory;
        private readonly IDatabaseSyncService databaseSyncService;
        private readonly IEventTracker eventTracker;
        private readonly ActionPageBuilder actionPageBuilder = new ActionPageBuilder();

        public HomeController(IHomeAdapter adapter) : base(adapter)
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();
            appData = IoC.Resolve<AppData>();
            messageQueue = IoC.Resolve<MessageQueue>();
            lookupRepository = IoC.Resolve<LookupRepository>();
            unfinishedActionStack = IoC.Resolve<UnfinishedActionStack>();
            crashRecoveryCache = IoC.Resolve<CrashRecoveryCache>();
            geolocationServiceFactory = IoC.Resolve<IGeolocationServiceFactory>();
            databaseSyncService = IoC.Resolve<IDatabaseSyncService>();
            eventTracker = IoC.Resolve<IEventTracker>();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            Adapter.ActionPages = lookupRepository.GetMobileActionPages().Select(actionPageBuilder.BuildHomeActionPage).ToList();
            // The page the user was on when the last action started is shown again.
            Adapter.ActionPageIndex = appData.Contains(AppDataKeys.HomeControllerPageIndex) ? appData.Get<int>(AppDataKeys.HomeControllerPageIndex) : 0;
            Adapter.StartWorkflow = StartWorkflow;
            Adapter.SyncFromHome = () => _ = SyncFromHome();
            Adapter.RequestSync = () => _ = Sync();
            Adapter.CheckForPushedOrders = () => _ = CheckForPushedOrders();

            UpdateView();

            await ResumeCrashedAction();
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();

            // Screens that change the user's locations or truck ask for the sync through the queue;
            // it runs once they are closed.
            await messageQueue.Consume<DatabaseSyncMessage>(message => databaseSyncService.Sync(Adapter, message.Options));

            if (AppData.CurrentAction == null)
            {
                await StartPendingAction();
            }

            UpdateView();

            await RegisterForPushNotifications();
        }

        /// <summary>
        /// Once the databases have brought the notification hub's settings, the device registers with the hub
        /// (again after the settings change), and its tags name the signed-in user.
        /// </summary>
        private async Task RegisterForPushNotifications()
        {
            if (appData.Get<bool>(AppDataKeys.PushNotificationsRegistered))
            {
                return;
            }

            var pushService = IoC.Resolve<IPushNotificationRegistrationService>();
            await pushService.RegisterDevice(async () =>
            {
                appData.Set(AppDataKeys.PushNotificationsRegistered, true);
                await pushService.RegisterTags(BasePushNotificationRegistrationService.BuildTag(KnownTagPrefixes.UserId, AuthenticationSession?.UserId.ToString()));
            });
        }

        protected override async Task OnNetworkConnected()
        {
            await base.OnNetworkConnected();
            UpdateView();
        }

        protected override async Task OnNetworkDisconnected()
        {
            await base.OnNetworkDisconnected();
            UpdateView();
        }

        /// <summary>
        /// Syncing needs the network, so it is offered only while online.
        /// </summary>
        private void UpdateView()
        {
            var isOnline = IsOnline();

            Adapter.SyncEnabledHome = isOnline;
            Adapter.WarningMessage = isOnline ? null : LocalizableStrings.NetworkOffline;
        }

        /// <summary>
        /// An action refused by its prerequisites is not started and the reason is shown.
        /// </summary>
        private async Task StartWorkflow(MobileAction mobileAction)
        {
            if (mobileAction == null || mobileAction.IsEmptyAction)
            {
                return;
            }

            appData.Set(AppDataKeys.HomeControllerPageIndex, Adapter.ActionPageIndex);

            await StartAction(mobileAction, null);
        }

        private async Task StartAction(MobileAction mobileAction, TransferActionRequest request)
        {
            var validation = IoC.Resolve<ActionPrerequisitesValidator>().ValidatePrerequisitesFor(mobileAction, request);
            if (validation.IsInvalid)
            {
                await Adapter.ShowErrorMessageAsync(validation.ErrorMessage, mobileAction.Name);
                return;
            }

            await WorkflowNavigation.NavigateToFirst(Adapter, mobileAction, request, geolocationServiceFactory.Create());
        }

        /// <summary>
        /// An action handed over by another action starts first; otherwise the action paused for a
        /// child action is resumed, with the child's result.
        /// </summary>
        private async Task StartPendingAction()
        {
            var request = appData.Contains(AppDataKeys.TransferActionRequest)
                ? appData.GetAndRemove<TransferActionRequest>(AppDataKeys.TransferActionRequest)
                : null;

            if (request != null)
            {
                var mobileAction = lookupRepository.GetMobileActionById(request.ActionId);
                if (mobileAction == null)
                {
                    await Adapter.ShowErrorMessageAsync(LocalizableStrings.UnknownAction);
                    return;
                }

                await StartAction(mobileAction, request);
                return;
            }

            if (!unfinishedActionStack.None())
            {
                await WorkflowNavigation.ResumeUnfinishedAction(Adapter, unfinishedActionStack.Pop(), geolocationServiceFactory.Create());
            }
        }

        /// <summary>
        /// The action that was running when the app stopped is opened again at its last saved step.
        /// </summary>
        private async Task ResumeCrashedAction()
        {
            if (AppData.CurrentAction != null)
            {
                return;
            }

            var unfinishedAction = crashRecoveryCache.Load().SingleOrDefault();
            if (unfinishedAction?.ActionState == null)
            {
                return;
            }

            eventTracker.TrackEvent("Crash Recovered");
            Adapter.ShowToast(LocalizableStrings.CrashRecoveredMessage);

            await WorkflowNavigation.ResumeUnfinishedAction(Adapter, unfinishedAction, geolocationServiceFactory.Create());
        }

        private async Task SyncFromHome()
        {
            eventTracker.TrackEvent("Sync from Home");
            await Sync();
        }

        /// <summary>
        /// Sends the saved records, then updates the databases. Unsigned deliveries are not sent,
        /// so the user confirms syncing without them.
        /// </summary>
        private async Task Sync()
        {
            if (IsOffline())
            {
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.NetworkOffline, LocalizableStrings.NetworkErrorTitle);
                return;
            }

            if (ActionManager.IsSyncRunning())
            {
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.BackgroundPushInProgressMessage, LocalizableStrings.TryAgainSoonTitle);
                return;
            }

            if (ActionManager.DeferredActionCountForAllUsers > 0
                && !await Adapter.ConfirmAsync(LocalizableStrings.UnsignedDeliveriesTitle, LocalizableStrings.ConfirmSyncWithoutSigningMessage, LocalizableStrings.Continue, LocalizableStrings.Cancel))
            {
                return;
            }

            if (ActionManager.UnpushedActionCountForCurrentUser > 0)
            {
                await navigationProvider.ShowModalAsync<ActionManager.SyncResult>(Adapter, MobileViews.ActionSync);
            }

            await databaseSyncService.Sync(Adapter, new DatabaseSyncOptions { ForceLiveUpdate = true });

            // The drawer shows the new sync time and counts.
            Adapter.OnSync?.Invoke();
            UpdateView();
        }

        /// <summary>
        /// Orders pushed to the device arrive with the live data, so it is updated when no action
        /// or sync is running.
        /// </summary>
        private async Task CheckForPushedOrders()
        {
            if (IsOffline() || AppData.CurrentAction != null || ActionManager.IsSyncRunning())
            {
                return;
            }

            await databaseSyncService.Sync(Adapter, new DatabaseSyncOptions { ForceLiveUpdate = true });
            Adapter.OnSync?.Invoke();
        }
    }
}
