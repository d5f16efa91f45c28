/*
 * Logs the user out and wipes the local session. Logout keeps the logout token for later sending,
 * unregisters from push notifications, dismisses user-specific notifications and cancels scheduled
 * work. It raises a persistent notification if the user still has unpushed actions, then clears
 * app data, preferences, databases, the unfinished-action stack and the crash-recovery cache.
 * Steps run in turn, and an exception from any of them ends Logout there, leaving the later steps
 * undone.
 */
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Infrastructure.Interfaces;
using static TelviNix.Mobile.Extensions.StringExtensions;

namespace TelviNix.Mobile.Infrastructure
{
    public class SessionManager
    {
        private readonly IPreferencesManager preferencesManager;
        private readonly IDatabaseManager databaseManager;
        private readonly AppData appData;
        private readonly CrashRecoveryCache crashRecoveryCache;
        private readonly UnfinishedActionStack unfinishedActionStack;
        private readonly IScheduler scheduler;
        private readonly IPushNotificationRegistrationService pushNotificationRegistrationService;
        private readonly ILocalNotificationProvider localNotificationProvider;

        public SessionManager(IPreferencesManager preferencesManager, IDatabaseManager databaseManager, AppData appData, CrashRecoveryCache crashRecoveryCache, IScheduler scheduler, IPushNotificationRegistrationService pushNotificationRegistrationService, ILocalNotificationProvider localNotificationProvider, UnfinishedActionStack unfinishedActionStack)
        {
            this.databaseManager = databaseManager;
            this.preferencesManager = preferencesManager;
            this.appData = appData;
            this.crashRecoveryCache = crashRecoveryCache;
            this.unfinishedActionStack = unfinishedActionStack;
            this.scheduler = scheduler;
            this.pushNotificationRegistrationService = pushNotificationRegistrationService;
            this.localNotificationProvider = localNotificationProvider;
        }

        public async Task Logout()
        {
            // The token must be read before AuthenticationSession is set to null further down; the
            // attempt counter is reset to 0 for the newly saved token.
            var token = preferencesManager.AuthenticationSession?.LogoutToken;
            if (token.HasValue())
            {
                await preferencesManager.SetCurrentLogoutTokenAsync(token);
                await preferencesManager.SetSendLogoutTokenAttemptsAsync(0);
            }

            await UnregisterForPushNotifications();
            
            DismissUserSpecificNotifications();

            scheduler.CancelAll();

            // Counted before the databases and caches are deleted below.
            var unPushedRecordsForSpecifiedUser = ActionManager.UnpushedActionCountForCurrentUser;
            if (unPushedRecordsForSpecifiedUser > 0)
            {
                // The count is formatted into both the summary and the detail text and is also
                // passed as the last argument.
                localNotificationProvider.NotifyPersistent(
                    LocalizableStrings.UnpushedRecordsNotificationSummary.FormatUsing(unPushedRecordsForSpecifiedUser),
                    LocalizableStrings.UnpushedRecordsNotificationLoggedOutDetail.FormatUsing(unPushedRecordsForSpecifiedUser),
                    PersistNotificationChannels.UnpushedRecords, 
                    unPushedRecordsForSpecifiedUser);
            }

            appData.Clear();
            // The prompt and sync timestamps below are reset to null as well, so a new login
            // starts with none recorded.
            preferencesManager.AuthenticationSession = null;
            await preferencesManager.SetLastAppUpdatePromptAsync(null);
            await preferencesManager.SetLastPasswordWarningPromptAsync(null);
            await preferencesManager.SetLastLiveDbSyncAsync(null);
            await preferencesManager.SetLastReferenceDbSyncAsync(null);
            preferencesManager.InstallFlag = null;
            // this forces the user to go through the install process again and reload all data
            databaseManager.DeleteDatabases();
            unfinishedActionStack.Clear();
            crashRecoveryCache.DeleteAll();
        }

        /// <summary>
        /// Only these four transient channels are dismissed; the persistent unpushed-records
        /// notification raised during Logout stays visible.
        /// </summary>
        private void DismissUserSpecificNotifications()
        {
            localNotificationProvider.Dismiss(TransientNotificationChannels.UrgentOrders);
            localNotificationProvider.Dismiss(TransientNotificationChannels.Orders);
            localNotificationProvider.Dismiss(TransientNotificationChannels.Announcements);
            localNotificationProvider.Dismiss(TransientNotificationChannels.RecordsPushed);
        }

        /// <summary>
        /// Deletes the registration first, so if that delete fails, the stored hub connection
        /// string and installation id are left in place.
        /// </summary>
        internal async Task UnregisterForPushNotifications()
        {
            await pushNotificationRegistrationService.DeleteRegistration();
            await preferencesManager.SetAzureNotificationHubListenConnectionStringAsync(null);
            await preferencesManager.SetAzureNotificationHubInstallationIdAsync(null);
        }
    }
}
