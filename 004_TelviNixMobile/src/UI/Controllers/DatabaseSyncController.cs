/*
 * Runs a database update inside a progress modal. It refuses to start while a background sync is
 * running. Otherwise it has the database manager update the databases while forwarding progress,
 * then records sync times, plays a sound, shows a message and dismisses with a DatabaseSyncResult.
 * When the update fails, the session values saved in the options are put back. The static
 * IsRunning flag exposes an update in progress, and started keeps a repeated initialization from
 * starting a second update.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class DatabaseSyncController : ProgressModalController<DatabaseSyncController>
    {
        private readonly DatabaseSyncOptions options;
        private readonly IDatabaseManager databaseManager;
        private readonly IPreferencesManager preferencesManager;
        private bool started;

        public static bool IsRunning { get; private set; }

        public DatabaseSyncController(IProgressAdapter adapter, DatabaseSyncOptions options) : base(adapter)
        {
            // A null options argument is replaced by default options, so later reads of options
            // need no null check.
            this.options = options ?? new DatabaseSyncOptions();
            databaseManager = IoC.Resolve<IDatabaseManager>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
        }

        public static void Create(IProgressAdapter adapter, DatabaseSyncOptions options)
        {
            var databaseSyncController = new DatabaseSyncController(adapter, options);
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            if (options.TitleOverride.HasValue())
                Adapter.TitleOverride = options.TitleOverride;

            // The title override is applied on every initialization. The sync itself runs only
            // until one call gets past the busy check and sets started.
            if (started) return;

            await SyncDatabase();
        }

        private async Task SyncDatabase()
        {
            try
            {
                // If a background sync is in progress, the user is told to try again, and the
                // modal is cancelled without touching the databases.
                if (ActionManager.IsSyncRunning())
                {
                    await Adapter.ShowErrorMessageAsync(LocalizableStrings.BackgroundPushInProgressMessage, LocalizableStrings.TryAgainSoonTitle);
                    Adapter.CancelAndDismiss();
                    return;
                }

                IsRunning = true;
                started = true;
                
                ReportProgress(0);

                var dbUpdateResult = await databaseManager.UpdateDatabasesAsync(options, progress => ReportProgress(progress));

                IsRunning = false;

                if (dbUpdateResult.Success)
                {
                    ReportProgress(100);

                    Adapter.PlaySound(Sound.SyncSuccess);
                    
                    await UpdateLastSyncTimes(dbUpdateResult);

                    var msg = options.UserDetailsChanged
                        ? LocalizableStrings.UpdateUserSettingsSuccessMessage
                        : LocalizableStrings.UpdateDatabaseSuccessMessage;
                    
                    Adapter.ShowToast(msg);
                }
                else
                {
                    Adapter.PlaySound(Sound.SyncFailed);
                    
                    RestoreSessionProperties();

                    // An unauthorized error code skips the failure message; every other failure
                    // shows it.
                    if (!IsInvalidToken(dbUpdateResult))
                    {
                        await ShowSyncErrorMessage();
                    }
                }

                // Success and failure both reach SuccessAndDismiss, and the caller reads Success
                // and the per-database flags from the result. The return below skips the exception
                // path.
                var result = new DatabaseSyncResult
                {
                    Success = dbUpdateResult.Success,
                    LiveDbSynced = dbUpdateResult.LiveDbSynced,
                    ReferenceDbSynced = dbUpdateResult.ReferenceDbSynced,
                };

                Adapter.SuccessAndDismiss(result);
                return;
            }
            catch (Exception ex)
            {
                IoC.Resolve<IEventTracker>().TrackException(ex);
            }
            finally
            {
                IsRunning = false;
            }

            // Reached only when an exception was thrown above, after it was tracked and IsRunning
            // was cleared. The modal then plays the failure sound, shows the error and is
            // cancelled without a result.
            Adapter.PlaySound(Sound.SyncFailed);
            await ShowSyncErrorMessage();
            Adapter.CancelAndDismiss();
        }

        private void RestoreSessionProperties()
        {
            // Puts back the working location, inventory location and delivery route that the
            // options saved before the sync, leaving any without a saved value unchanged. It then
            // assigns the session back to the preferences manager.
            var session = preferencesManager.AuthenticationSession;

            if (session != null)
            {
                if (options.OldWorkingLocation != null)
                {
                    session.DefaultLocationTId = options.OldWorkingLocation?.TId;
                }

                if (options.OldInventoryLocation != null)
                {
                    session.InventoryLocation = options.OldInventoryLocation;
                }

                if (options.OldDeliveryRoute != null)
                {
                    session.DeliveryRoute = options.OldDeliveryRoute;
                }

                preferencesManager.AuthenticationSession = session;
            }
        }

        private async Task UpdateLastSyncTimes(DatabaseUpdateResult dbUpdateResult)
        {
            // Each database's last sync time is stamped only if that database was synced.
            if (dbUpdateResult.LiveDbSynced)
                await preferencesManager.SetLastLiveDbSyncAsync(DateTime.UtcNow);

            if (dbUpdateResult.ReferenceDbSynced)
                await preferencesManager.SetLastReferenceDbSyncAsync(DateTime.UtcNow);
        }

        private async Task ShowSyncErrorMessage()
        {
            var msg = options.UserDetailsChanged
                 ? LocalizableStrings.UpdateUserSettingsFailureMessage
                 : LocalizableStrings.UpdateDatabaseFailureMessage;

            await Adapter.ShowErrorMessageAsync(msg, string.Empty);
        }

        private static bool IsInvalidToken(DatabaseUpdateResult result)
        {
            return result != null && result.ErrorCode.IsUnauthorizedError();
        }
    }
}
