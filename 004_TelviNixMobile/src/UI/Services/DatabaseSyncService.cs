using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Services
{
    /// <summary>
    /// Updates the device databases from the screen that asks for it, behind that screen's
    /// progress indicator: the same update the sync modal runs, with the same outcome. On success
    /// the sync times are stored and a toast is shown; on failure the working location, inventory
    /// location and delivery route the options replaced are put back on the session and an error
    /// is shown (none for an expired login, which is handled by the sign-in flow).
    /// </summary>
    public class DatabaseSyncService : IDatabaseSyncService
    {
        private readonly IDatabaseManager databaseManager;
        private readonly IPreferencesManager preferencesManager;
        private readonly IEventTracker eventTracker;

        public DatabaseSyncService(IDatabaseManager databaseManager, IPreferencesManager preferencesManager, IEventTracker eventTracker)
        {
            this.databaseManager = databaseManager;
            this.preferencesManager = preferencesManager;
            this.eventTracker = eventTracker;
        }

        public async Task Sync(IAdapter adapter, DatabaseSyncOptions options)
        {
            options ??= new DatabaseSyncOptions();

            // A push of saved records is running; syncing now would race it.
            if (ActionManager.IsSyncRunning())
            {
                await adapter.ShowErrorMessageAsync(LocalizableStrings.BackgroundPushInProgressMessage, LocalizableStrings.TryAgainSoonTitle);
                return;
            }

            DatabaseUpdateResult result;
            try
            {
                result = await adapter.ShowProgressIndicatorFor(
                    () => databaseManager.UpdateDatabasesAsync(options, _ => { }),
                    message: options.TitleOverride.ValueOr(LocalizableStrings.SyncInProgress));
            }
            catch (Exception ex)
            {
                eventTracker.TrackException(ex);
                adapter.PlaySound(Sound.SyncFailed);
                await ShowSyncErrorMessage(adapter, options);
                return;
            }

            if (result?.Success == true)
            {
                adapter.PlaySound(Sound.SyncSuccess);

                // Each time is moved only for the database that was actually updated.
                if (result.LiveDbSynced)
                    await preferencesManager.SetLastLiveDbSyncAsync(DateTime.UtcNow);

                if (result.ReferenceDbSynced)
                    await preferencesManager.SetLastReferenceDbSyncAsync(DateTime.UtcNow);

                adapter.ShowToast(options.UserDetailsChanged
                    ? LocalizableStrings.UpdateUserSettingsSuccessMessage
                    : LocalizableStrings.UpdateDatabaseSuccessMessage);
                return;
            }

            adapter.PlaySound(Sound.SyncFailed);
            RestoreSessionProperties(options);

            if (!(result?.ErrorCode?.IsUnauthorizedError() ?? false))
            {
                await ShowSyncErrorMessage(adapter, options);
            }
        }

        /// <summary>
        /// Only the values the options captured are put back; the others are left as they are.
        /// </summary>
        private void RestoreSessionProperties(DatabaseSyncOptions options)
        {
            var session = preferencesManager.AuthenticationSession;
            if (session == null)
                return;

            if (options.OldWorkingLocation != null)
                session.DefaultLocationTId = options.OldWorkingLocation.TId;

            if (options.OldInventoryLocation != null)
                session.InventoryLocation = options.OldInventoryLocation;

            if (options.OldDeliveryRoute != null)
                session.DeliveryRoute = options.OldDeliveryRoute;

            // Assigned back so the preferences manager persists the changed session.
            preferencesManager.AuthenticationSession = session;
        }

        private static Task ShowSyncErrorMessage(IAdapter adapter, DatabaseSyncOptions options)
        {
            var message = options.UserDetailsChanged
                ? LocalizableStrings.UpdateUserSettingsFailureMessage
                : LocalizableStrings.UpdateDatabaseFailureMessage;

            return adapter.ShowErrorMessageAsync(message, string.Empty);
        }
    }
}
