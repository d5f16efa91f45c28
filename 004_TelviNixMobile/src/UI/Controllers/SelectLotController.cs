/*
 * Drives a lot-selection screen. It fetches printable lots from the lots service while online,
 * filters them by rack or asset family, date window and a fully-printed flag, and lists them
 * newest first. The rack component calls back into the validators here before it changes a filter,
 * and each validator asks the user to confirm when the change would drop the current lot. The
 * selected lot, the filters, the eligible lots and the fetched label quantities are kept on the
 * action, so reopening the screen reuses them instead of fetching again. Moving on needs a
 * selected lot, and label quantities are fetched once per selected lot.
 */
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectLotController : BaseActionController<ISelectLotAdapter, PrintLotLabelsAction, SelectLotController>
    {
        private readonly DeviceConfig deviceConfig;
        private readonly LotsService lotsService;
        private readonly INetworkStatusProvider networkStatusProvider;
        private readonly RackRepository rackRepository;
        private EnterRackInfoComponentController enterRackInfoComponentController;
        private IEnumerable<DateFilter> dateFilters;

        public SelectLotController(ISelectLotAdapter adapter) : base(adapter)
        {
            deviceConfig = IoC.Resolve<DeviceConfigManager>().Current;
            lotsService = IoC.Resolve<LotsService>();
            networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
            rackRepository = IoC.Resolve<RackRepository>();
        }

        protected override async Task InitializeAsync()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;

            await base.InitializeAsync();

            // The rack component shares this adapter and action. Its callbacks route back here: an
            // asset family change re-filters the list, the two validators can refuse a rack or
            // asset family change, and Validate keeps CanContinue current.
            enterRackInfoComponentController = new EnterRackInfoComponentController(Adapter.EnterRackInfoComponent, Adapter, Action)
            {
                AfterAssetFamilySet = AfterAssetFamilySet,
                IsValidRackSelection = IsValidRackSelection,
                IsValidAssetFamilySelection = IsValidAssetFamilySelection,
                Validate = Validate
            };
            enterRackInfoComponentController.Initialize(LocalizableStrings.PlaceholderSelectFilter);
            // The property is read once here, so rack filters only show when the fill action is
            // rack fill and at least one rack is stored at initialization.
            Adapter.ShowRackFilters = ShouldShowRackFilters;

            Adapter.Lots = new List<PrintableLot>();
            Adapter.ReloadLots = LoadLots;
            Adapter.OnSelectionChanged = OnSelectionChanged;
            Adapter.ShowFullyPrintedLots = Action.LotFilters.ShowFullyPrintedLots;
            Adapter.OnShowFullyPrintedLotsClicked = OnIncludeFullyPrintedLotsClicked;
            dateFilters = CreateDateFilters();
            // Index 0 is the past day, 1 is the last three days and 2 is the action's default. A
            // filter already on the action is kept; otherwise the past day is used.
            Action.LotFilters.DateFilter ??= dateFilters.ElementAt(0);
            Adapter.FirstDateFilter = dateFilters.ElementAt(0);
            Adapter.SecondDateFilter = dateFilters.ElementAt(1);
            Adapter.ThirdDateFilter = dateFilters.ElementAt(2);
            Adapter.OnValidDateFilterSelected = OnValidDateFilterSelected;
            Adapter.Scan = () => enterRackInfoComponentController.Scan();
            Adapter.ResetSelections = ResetSelections;

            // A null list means lots were never fetched for this action. Otherwise the cached list
            // is only re-filtered, with no network call.
            if (Action.EligibleLots == null)
            {
                await LoadLots();
            }
            else
            {
                ApplyFiltersAndUpdateLots();
            }

            await RefreshAsync();
            Validate();
        }

        protected override async Task RefreshAsync()
        {
            Adapter.SelectDateFilter(Action.LotFilters.DateFilter);

            await base.RefreshAsync();
        }

        /// <summary>
        /// The spans are negative, looking back from now: -1 day and -3 days. The third entry is
        /// the action's own default filter instance.
        /// </summary>
        private DateFilter[] CreateDateFilters()
        {
            return new[]
            {
                new DateFilter { Label = LocalizableStrings.ButtonPastDay, TimeSpan = TimeSpan.FromDays(-1) },
                new DateFilter { Label = LocalizableStrings.ButtonLastThreeDays, TimeSpan = TimeSpan.FromDays(-3) },
                Action.LotFilters.DefaultDateFilter,
            };
        }

        private bool ShouldShowRackFilters => deviceConfig.FillActionTAMobile7 == TAMobile7FillActions.RackFill
                                              && rackRepository.CountRacks() > 0;

        /// <summary>
        /// Filtering is synchronous, so a completed task is returned.
        /// </summary>
        private Task AfterAssetFamilySet(AssetFamily assetFamily)
        {
            ApplyFiltersAndUpdateLots();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Hiding fully printed lots while the selected lot has 0 labels remaining would drop that
        /// lot, so the user must confirm. On cancel the checkbox is set back to shown and the
        /// filter stays as it was. On confirm the lot is cleared before the new filter applies.
        /// </summary>
        private async Task OnIncludeFullyPrintedLotsClicked(bool includeFullyPrintedLots)
        {
            if (!includeFullyPrintedLots && Action.SelectedLot is { RemainingLabelQuantity: 0 })
            {
                if (!await Adapter.ConfirmAsync(
                        LocalizableStrings.ConfirmSelectionTitle,
                        LocalizableStrings.ConfirmIncludeFullyPrintedChangeMessage,
                        LocalizableStrings.ButtonChangeFilter,
                        LocalizableStrings.ButtonCancel))
                {
                    Adapter.ShowFullyPrintedLots = true;
                    return;
                }

                SetLot(null);
            }

            Action.LotFilters.ShowFullyPrintedLots = includeFullyPrintedLots;
            ApplyFiltersAndUpdateLots();
        }

        /// <summary>
        /// With no lot selected, any rack is accepted. A rack whose Id differs from the lot's rack
        /// Id prompts, and so does a lot with no rack, since its null Id never equals rack.Id.
        /// Confirming clears the lot, and cancelling returns false.
        /// </summary>
        private async Task<bool> IsValidRackSelection(Rack rack)
        {
            if (Action.SelectedLot == null)
            {
                return true;
            }

            if (rack.Id != Action.SelectedLot?.Rack?.Id)
            {
                if (!await Adapter.ConfirmAsync(
                        LocalizableStrings.ConfirmSelectionTitle,
                        LocalizableStrings.ConfirmRackChangeMessage,
                        LocalizableStrings.ButtonChangeRack,
                        LocalizableStrings.ButtonCancel))
                {
                    return false;
                }

                SetLot(null);
            }

            return true;
        }

        private async Task<bool> IsValidAssetFamilySelection(AssetFamily assetFamily)
        {
            if (Action.SelectedLot == null)
            {
                return true;
            }

            // A null asset family never prompts and keeps the selected lot, which differs from the
            // rack check.
            if (assetFamily != null && assetFamily.Id != Action.SelectedLot?.AssetFamily?.Id)
            {
                if (!await Adapter.ConfirmAsync(
                        LocalizableStrings.ConfirmSelectionTitle,
                        LocalizableStrings.ConfirmAssetFamilyChangeMessage,
                        LocalizableStrings.ButtonChangeAssetFamily,
                        LocalizableStrings.ButtonCancel))
                {
                    return false;
                }

                SetLot(null);
            }

            return true;
        }

        private async Task<bool> IsValidDateFilterSelection(DateFilter dateFilter)
        {
            if (Action.SelectedLot == null)
            {
                return true;
            }

            // A prompt only appears when the lot was created before the new filter's start date,
            // because it would fall outside the window. Any accepted change still clears the lot
            // below, prompt or not.
            if (Action.SelectedLot?.CreatedDate < dateFilter.FilterDate)
            {
                if (!await Adapter.ConfirmAsync(
                        LocalizableStrings.ConfirmSelectionTitle,
                        LocalizableStrings.ConfirmDateFilterChangeMessage,
                        LocalizableStrings.ButtonChangeDate,
                        LocalizableStrings.ButtonCancel))
                {
                    return false;
                }
            }

            SetLot(null);
            return true;
        }

        private void OnSelectionChanged()
        {
            SetLot(Adapter.SelectedLot);
            Validate();
        }

        /// <summary>
        /// CanContinue is true only while a lot is selected.
        /// </summary>
        private void Validate()
        {
            enterRackInfoComponentController.EnableDisableAssetFamilySearch();
            Adapter.CanContinue = Action.SelectedLot != null;
        }

        /// <summary>
        /// When offline, only a toast is shown and EligibleLots is left as it was, so a null list
        /// is fetched again on the next initialization. A failed fetch also keeps the previous
        /// list. On success the selection is cleared before the new list replaces the old one.
        /// </summary>
        private async Task LoadLots()
        {
            if (networkStatusProvider.IsOffline)
            {
                Adapter.ShowToast(LocalizableStrings.NetworkConnectionRequiredToRetrieveLotData);
                return;
            }

            var result = await Adapter.ShowProgressIndicatorFor(
                lotsService.GetPrintableLots, message: LocalizableStrings.RetrievePrintableLotsProgressMessage);

            if (result.IsInvalid)
            {
                await Adapter.ShowErrorMessageAsync(result.ServerErrorOr(LocalizableStrings.ServerErrorMessage),
                    LocalizableStrings.LotRetrievalErrorTitle);
                return;
            }

            SetLot(null);
            Action.EligibleLots = result.Data!;
            ApplyFiltersAndUpdateLots();
        }

        private void ApplyFiltersAndUpdateLots()
        {
            // With no eligible lots, Adapter.Lots is emptied. The selection is
            // still cleared.
            if (Action.EligibleLots.HasItems())
            {
                // Lots are filtered with the action's filters, then sorted newest first.
                Adapter.Lots = Action.EligibleLots
                    .Where(Action.LotFilters.Match)
                    .OrderByDescending(l => l.CreatedDate)
                    .ToList();
            }
            else
            {
                Adapter.Lots = new List<PrintableLot>();
            }

            Adapter.DeselectAll();
            Validate();
        }

        /// <summary>
        /// Scans go only to the rack component, and the tag type is not used.
        /// </summary>
        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            await enterRackInfoComponentController.HardwareScanReceived(value);
        }

        /// <summary>
        /// The filter is stored and applied only when the check passes. The returned flag reports
        /// whether the change was taken.
        /// </summary>
        private async Task<bool> OnValidDateFilterSelected(DateFilter dateFilter)
        {
            if (await IsValidDateFilterSelection(dateFilter))
            {
                Action.LotFilters.DateFilter = dateFilter;
                ApplyFiltersAndUpdateLots();
                return true;
            }

            return false;
        }

        private async Task ResetSelections()
        {
            // A confirmation is needed only once label quantities are held, that is, after a
            // successful Next for the current lot.
            bool seenLabels = Action.PrintableLabelQuantities.HasItems();

            if (seenLabels && await UserCancelsReset()) return;

            SetLot(null);
            // Reset restores the past-day filter and hides fully printed lots on both the action
            // and the adapter, then clears the rack through the component.
            Action.LotFilters.DateFilter = dateFilters.ElementAt(0);
            Action.LotFilters.ShowFullyPrintedLots = false;
            Adapter.ShowFullyPrintedLots = false;
            Adapter.SelectDateFilter(Action.LotFilters.DateFilter);
            await enterRackInfoComponentController.SetRack(null);
        }

        private async Task<bool> UserCancelsReset()
        {
            // ConfirmAsync's result is negated, so true means the user declined the reset.
            return !await Adapter.ConfirmAsync(LocalizableStrings.ConfirmResetSelectionsTitle,
                LocalizableStrings.ConfirmResetSelectionsMessage,
                LocalizableStrings.ConfirmResetSelectionsPositiveButton,
                LocalizableStrings.ConfirmResetSelectionsNegativeButton);
        }

        private void SetLot(PrintableLot? lot)
        {
            // Reselecting the same lot is a no-op, so its fetched label quantities survive.
            if (lot == Action.SelectedLot) return;

            Action.SelectedLot = lot;
            // Dropping the quantities makes ValidateNextAsync fetch them again for the new lot.
            // The selection method is FromList for a lot and null when the lot is cleared.
            Action.PrintableLabelQuantities = null;
            Action.LotSelectionMethod = lot != null ? LotSelectionMethods.FromList : null;
        }

        protected override async Task<bool> ValidateNextAsync()
        {
            // Cached quantities skip the network call entirely.
            if (Action.PrintableLabelQuantities.HasItems()) { return true; }

            var result = await Adapter.ShowProgressIndicatorFor(
                async () => await lotsService.GetLotLabelInformationForRampLot(Action.SelectedLot?.LotNumber),
                message: LocalizableStrings.RetrievingLotLabelData);

            if (result.IsInvalid)
            {
                Adapter.PlaySound(Sound.ScanFailed);
                await Adapter.ShowErrorMessageAsync(result.ServerErrorOr(LocalizableStrings.ServerErrorMessage),
                    LocalizableStrings.LotLabelDataRetrievalTitle);
                return false;
            }

            var details = result.Data!;

            // For example, an AssetQuantity of 0 plays the failure sound, shows an error and
            // returns false, so the quantities stay null and the next attempt fetches again.
            if (details.AssetQuantity < 1)
            {
                Adapter.PlaySound(Sound.ScanFailed);
                await Adapter.ShowErrorMessageAsync(LocalizableStrings.SelectedLotHasNoLabelsToPrintMessage,
                    LocalizableStrings.LotLabelDataRetrievalTitle);
                return false;
            }

            Action.PrintableLabelQuantities = details.PrintableLabelQuantities;
            return true;
        }
    }
}
