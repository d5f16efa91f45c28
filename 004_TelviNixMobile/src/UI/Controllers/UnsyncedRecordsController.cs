/*
 * Drives a modal screen that lists actions stored on the device but not yet sent to the server.
 * Each load reads both the saved and the deferred action caches, turns every action into a row
 * view model, and sets the adapter's warning text and different-user flag. Sync and the debug
 * "send to support" option both check connectivity first, open a further modal, and reload the
 * list after it closes because the caches may have changed. Whether sync is enabled is
 * recalculated on each load and whenever the network connects or disconnects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Networking;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers
{
    public class UnsyncedRecordsController : BaseModalController<IUnsyncedRecordsAdapter, UnsyncedRecordsController>
    {
        private readonly ActionCache actionCache;
        private readonly DeferredActionCache deferredActionCache;
        private readonly INavigationProvider navigationProvider;
        private readonly IPreferencesManager preferencesManager;
        private readonly IEventTracker eventTracker;

        public UnsyncedRecordsController(IUnsyncedRecordsAdapter adapter) : base(adapter)
        {
            actionCache = IoC.Resolve<ActionCache>();
            deferredActionCache = IoC.Resolve<DeferredActionCache>();
            navigationProvider = IoC.Resolve<INavigationProvider>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            eventTracker = IoC.Resolve<IEventTracker>();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // The adapter's button handlers are wired before the first load, so the Sync and
            // Cancel buttons call back into this controller.
            Adapter.Sync = Sync;
            Adapter.Cancel = Cancel;

            LoadSavedActions();
        }

        private void Cancel()
        {
            Adapter.CancelAndDismiss();
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            LoadSavedActions();
        }

        protected override Dictionary<DebugMenuOption, string> GetDebugMenuOptions()
        {
            var options = base.GetDebugMenuOptions();
            options.Add(DebugMenuOption.SendUnsyncedActions, LocalizableStrings.SendToSupport);
            return options;
        }

        protected override async Task DebugMenuItemSelected(DebugMenuOption option)
        {
            // Options other than sending unsynced actions go to the base handler unchanged.
            if (option != DebugMenuOption.SendUnsyncedActions)
            {
                await base.DebugMenuItemSelected(option);
                return;
            }

            if (IsOffline())
            {
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.NetworkOffline, LocalizableStrings.NetworkErrorTitle);
                return;
            }

            eventTracker.TrackEvent("Sent Unsynced Records to Support");
            await navigationProvider.ShowModalAsync<ItemPushResult>(Adapter, MobileViews.SendToSupport);
            // Reloaded after the support modal closes because sending may have changed what the
            // caches hold.
            LoadSavedActions();
        }

        private async Task Sync()
        {
            if (IsOffline())
            {
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.NetworkOffline, LocalizableStrings.NetworkErrorTitle);
                return;
            }

            eventTracker.TrackEvent("Sync from Unsynced Records");
            await navigationProvider.ShowModalAsync(Adapter, MobileViews.ActionSync);
            LoadSavedActions();
        }

        private void LoadSavedActions()
        {
            // Saved and deferred actions are both listed, but only saved ones feed the
            // different-user check and the sync-enabled check below.
            var savedActions = actionCache.Load().ToList();
            var deferredActions = deferredActionCache.Load().ToList();

            var allActions = savedActions.Concat(deferredActions).ToArray();

            // Each state is turned back into an action object, which is what the row conversion
            // and the Finished ordering read.
            var customActions = allActions.Select(state => ActionFactory.Create(state));

            // A single saved action whose UserId differs from the session user sets the flag. For
            // example, with session user 7, saved actions for users 7 and 5 give true.
            var actionsForDifferentUser = savedActions.Any(a => a.UserId != preferencesManager.AuthenticationSession.UserId);
            Adapter.HasRecordsForDifferentUser = actionsForDifferentUser;
            Adapter.WarningMessage = GetWarningText(actionsForDifferentUser, allActions);
            // Rows are ordered by Finished ascending, so the oldest unsynced action appears first.
            Adapter.Actions = customActions.OrderBy(a => a.Finished).Select(ConvertToViewModel);

            UpdateSyncEnabled(savedActions);
        }

        private string GetWarningText(bool hasRecordsForDifferentUser, ActionState[] actionStates)
        {
            // Builds the warning from up to two messages: empty when neither applies, one message
            // when only one applies, and both joined by a single space when both apply.
            var text = string.Empty;

            if (hasRecordsForDifferentUser)
            {
                text += LocalizableStrings.UnsyncedRecordsFromDifferentUserWarning;
            }

            if (ActionsAreAwaitingWifiOrPermission(actionStates))
            {
                if (text.HasValue())
                {
                    text += " ";
                }

                text += LocalizableStrings.WifiConnectionIsRequiredToUploadPhotos;
            }

            return text;
        }

        private bool ActionsAreAwaitingWifiOrPermission(IEnumerable<ActionState> actionStates)
        {
            // Without any attached media nothing can be waiting on WiFi, so the preference and
            // connectivity checks are skipped.
            var containsPhotos = actionStates.Any(a => a.ActionMediaFiles.Any());

            if (!containsPhotos)
            {
                return false;
            }

            // True only when photos exist, the user requires WiFi for photo uploads, and no
            // current connection profile is WiFi.
            return preferencesManager.RequireWifiForPhotoUploads 
                   && !Connectivity.ConnectionProfiles.Contains(Microsoft.Maui.Networking.ConnectionProfile.WiFi);
        }

        /// <summary>
        /// Ship and return counts take precedence. If either is added, the row is returned with
        /// only those counts. Otherwise exactly one count is added: photos, shown as the file count
        /// followed by the total size in parentheses, or assets when there is no media.
        /// </summary>
        private UnsyncedAction ConvertToViewModel(PersistedAction action)
        {
            var unsyncedRow = new UnsyncedAction
            {
                ActionName = action.ActionName,
                FinishedRelative = action.State.Finished.ToShortRelativeTime(),
                UserDisplayName = action.UserDisplayName,
                UserId = action.UserId,
                IsDeferred = action.ShouldDeferSync,
            };

            if (SupportsShip(action))
            {
                unsyncedRow.Counts.Add(new UnsavedRecordCount
                {
                    Count = action.CastAs<IShipAction>().ShipCountString,
                    Label = LocalizableStrings.RowLabelShip,
                });
            }

            if (SupportsReturns(action))
            {
                unsyncedRow.Counts.Add(new UnsavedRecordCount
                {
                    Count = action.CastAs<IReturnAction>().ReturnCountString,
                    Label = LocalizableStrings.RowLabelReturn,
                });
            }

            if (unsyncedRow.Counts.Any())
            {
                return unsyncedRow;
            }

            if (action.ActionMediaFiles.Any())
            {
                unsyncedRow.Counts.Add(new UnsavedRecordCount
                {
                    Count = $"{action.ActionMediaFiles.Count.ToCultureString()} ({action.TotalMediaSizeBytes.ToPrettyFileSize()})",
                    Label = LocalizableStrings.RowLabelPhotos,
                });
            }
            else
            {
                unsyncedRow.Counts.Add(new UnsavedRecordCount
                {
                    Count = GetCount(action),
                    Label = LocalizableStrings.RowLabelAssets,
                });
            }

            return unsyncedRow;
        }

        private string GetCount(BaseAction action)
        {
            if (action is IHasLastKnownItemCount)
            {
                // Actions that track a last known item count show that stored value, with a
                // missing value shown as zero. All other actions use their entered-items count.
                return action.GetActionData<decimal?>(ActionDataType.LastKnownItemCount).GetValueOrDefault().ToCultureString();
            }

            return action.AllEnteredItemsCount;
        }

        private bool SupportsReturns(BaseAction action)
        {
            if (action is not IReturnAction)
            {
                return false;
            }

            // Every return-capable action shows returns except a CreateOrderAction, which shows
            // them only when its order type is a delivery.
            return action is not CreateOrderAction || action.CastAs<CreateOrderAction>().OrderType.IsDelivery;
        }

        private bool SupportsShip(BaseAction action)
        {
            return action is IShipAction;
        }

        protected override async Task OnNetworkConnected()
        {
            await base.OnNetworkConnected();
            UpdateSyncEnabled();
        }

        protected override async Task OnNetworkDisconnected()
        {
            await base.OnNetworkDisconnected();
            UpdateSyncEnabled();
        }

        private void UpdateSyncEnabled(IEnumerable<ActionState> states = null)
        {
            // When called without states, the saved action cache is read, so deferred actions
            // never affect this flag.
            states ??= actionCache.Load();

            // Sync is enabled only while online and when at least one saved action belongs to the
            // signed-in user and targets the same server base URL as the current configuration.
            Adapter.SyncEnabled = IsOnline() && states != null && states.Any(a => a.UserId == preferencesManager.AuthenticationSession.UserId && a.ServerConfig.BaseUrl == preferencesManager.ServerConfig.BaseUrl);
        }
    }
}
