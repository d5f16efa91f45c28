/*
 * Lets the user pick the primary holder for a customer audit from a searchable list, and decides
 * whether the audit may move on. InitializeAsync builds the list with holder search options,
 * preselects the action's parent holder and refreshes. ItemSelected and RefreshAsync keep
 * selectedHolder and Adapter.CanContinue in step. On Next, ValidateNextAsync records a changed
 * holder on the action, then either returns at once or asks the action to fetch initial audit
 * data. When offline, the user may confirm going on with earlier holder selections, and a flag
 * makes the next refresh reset the list to PrimaryHolderSelection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectPrimaryHolderForCustomerAuditController : BaseActionController<ICommonSearchableListAdapter, CustomerAuditAction, SelectPrimaryHolderForCustomerAuditController>
    {
        /// <summary>
        /// Resolved once here and read only in ValidateNextAsync to choose the offline path.
        /// </summary>
        private readonly INetworkStatusProvider networkStatusProvider;
        private SearchableListComponentController searchableListComponent;
        /// <summary>
        /// The holder currently chosen in this screen; null means no choice, which keeps Continue
        /// disabled.
        /// </summary>
        private Holder selectedHolder;

        public SelectPrimaryHolderForCustomerAuditController(ICommonSearchableListAdapter adapter) : base(adapter)
        {
            networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
        }

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
            await base.InitializeAsync();

            var options = SearchOptions.HoldersForNonDeliveryActions(
                required: true,
                limitToIds: null);

            searchableListComponent = new SearchableListComponentController(
                                                Adapter.SearchableListComponent,
                                                Adapter,
                                                options);

            // Passes ItemSelected as the selection callback and the parent holder's TId as the
            // initial selection, which is null when the action has no parent holder.
            await searchableListComponent.Initialize(ItemSelected, null, Action.ParentHolder?.TId);

            // Set directly so a preselected parent holder counts as chosen once RefreshAsync sets
            // CanContinue below.
            selectedHolder = Action.ParentHolder;

            await RefreshAsync();
        }

        private void ItemSelected(SearchItem item)
        {
            // A null item leaves selectedHolder null, so clearing the selection disables Continue.
            selectedHolder = item?.RawObject.CastAs<Holder>();
            Adapter.CanContinue = selectedHolder != null;
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            await searchableListComponent.HardwareScanReceived(value, tagType);
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();

            // ProceedWithOriginalHolder sets this flag after an offline confirmation, so that the
            // list is reset here on the next refresh.
            if (Action.ShouldReinitializeParentHolderSearchSelection)
            {
                await Reinitialize();
            }

            Adapter.CanContinue = selectedHolder != null;
        }

        private async Task Reinitialize()
        {
            // Cleared first so that later refreshes do not reset the list again.
            Action.ShouldReinitializeParentHolderSearchSelection = false;

            selectedHolder = Action.PrimaryHolderSelection;
            await searchableListComponent.Reinitialize(Action.PrimaryHolderSelection.TId);
        }

        protected override async Task<bool> ValidateNextAsync()
        {
            // A holder without a TId is treated the same as no selection.
            if (selectedHolder?.TId == null)
            {
                return false;
            }

            // Checked before the selection is recorded, so the offline path leaves
            // PrimaryHolderSelection untouched.
            if (networkStatusProvider.IsOffline)
            {
                return await ProceedWithOriginalHolder();
            }

            // Only a different holder replaces the primary selection and empties
            // SecondaryHolderSelections. Choosing the holder that is already primary keeps its
            // secondary selections and skips the crash-recovery save.
            if (Action.PrimaryHolderSelection?.TId != selectedHolder.TId)
            {
                Action.PrimaryHolderSelection = selectedHolder;
                Action.SecondaryHolderSelections = new List<Holder>();
                SaveCrashRecovery();
            }

            if (selectedHolder.HasDepartments)
            {
                // Departments need to be chosen separately
                return true;
            }

            if (Action.ServerDataMatchesSelection(selectedHolder.TId))
            {
                // The server data already matches the selection
                return true;
            }

            // Otherwise the audit data is fetched from the server, and its success decides whether
            // the user may continue.
            return await Action.TryRetrieveInitialAuditInfo(Adapter);
        }

        private async Task<bool> ProceedWithOriginalHolder()
        {
            // With no earlier holder selections there is nothing to fall back on, so an error is
            // shown and the user stays on this screen.
            if (Action.CustomerAuditStatusInfo?.HolderSelections == null)
            {
                await Adapter.ShowErrorMessageAsync(
                    LocalizableStrings.NetworkConnectionRequiredToRetrieveAuditData,
                    LocalizableStrings.CannotStartAudit);

                return false;
            }

            var result = await Adapter.ConfirmAsync(
                LocalizableStrings.ConfirmContinueWithOriginalSelectionsTitle,
                LocalizableStrings.ConfirmContinueWithOriginalSelectionsMessage,
                LocalizableStrings.ButtonContinueWithPreviousSelections,
                LocalizableStrings.ButtonWaitForConnection);

            // Continuing flags the action so that the next RefreshAsync calls Reinitialize, which
            // sets selectedHolder and the list back to PrimaryHolderSelection. Choosing to wait
            // returns false and keeps the user here.
            if (result)
            {
                Action.ShouldReinitializeParentHolderSearchSelection = true;
            }

            return result;
        }
    }
}
