/*
 * Drives the step of a fill flow where work orders are chosen. On initialization it either lists
 * the action's eligible work orders, sorted by priority and then number, and hands the adapter
 * callbacks for selection, validation, cancel and scan, or it shows a warning when none were
 * found. Orders can be picked from the adapter's list or by scanning with the camera modal or
 * hardware, and scans run the same validation before adding. After each change the selection is
 * synced between action and adapter, crash recovery is saved, and CanContinue is recomputed.
 */
using ServiceStack;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectWorkOrderController : BaseActionController<ISelectWorkOrderAdapter, FillAction, SelectWorkOrderController>
    {
        private readonly DeviceConfig deviceConfig;
        private readonly INavigationProvider navigationProvider;

        public SelectWorkOrderController(ISelectWorkOrderAdapter adapter)
            : base(adapter)
        {
            // The config object returned by Current at construction is kept, and every later
            // CanContinue check reads RequireWorkOrdersDuringFill from it.
            deviceConfig = IoC.Resolve<DeviceConfigManager>().Current;
            navigationProvider = IoC.Resolve<INavigationProvider>();
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // The name is null when the action carries no asset family data.
            Adapter.AssetFamilyName = Action.GetActionData<AssetFamily>(ActionDataType.AssetFamily)?.Name;
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
            if (Action.FoundEligibleWorkOrders)
            {
                Adapter.ShowWorkOrderHeader = true;
                // Example: priorities and numbers (2,B), (1,C), (1,A) are shown in the order A, C,
                // B.
                Adapter.WorkOrders = Action.EligibleWorkOrders
                    .OrderBy(wo => wo.Priority)
                    .ThenBy(wo => wo.WorkOrderNumber)
                    .ToList();
                Adapter.SelectedWorkOrders = Action.SelectedWorkOrders;
                Adapter.OnSelectionChanged = OnSelectionChanged;
                Adapter.IsInvalidSelection = IsInvalidSelection;
                Adapter.CancelSelect = CancelSelect;
                Adapter.Scan = Scan;

            }
            else
            {
                Adapter.ShowWorkOrderHeader = false;
                Adapter.WarningMessage = LocalizableStrings.CannotFillWithoutWorkOrdersWarning;
            }

            // Runs in both branches, so CanContinue reflects the device config even when no work
            // orders exist.
            ReevaluateCanContinue();
        }

        /// <summary>
        /// Returns true to block a selection. An order that is already selected (by Id) always
        /// passes. After that, a second order with the same product code is refused. Once any
        /// lot-numbered order is selected, every other order is refused. A lot-numbered candidate
        /// is refused if anything is already selected. Example: selected holds an order with
        /// product 5 and no lot, and a candidate with product 5 is rejected with the duplicate
        /// toast.
        /// </summary>
        private async Task<bool> IsInvalidSelection(WorkOrderInfo workOrder)
        {
            if (Action.SelectedWorkOrders.Any(wo => wo.Id == workOrder.Id)) return false;

            if (IsDuplicateProductCodeSelection(workOrder))
            {
                Adapter.PlaySound(Sound.ScanFailed);
                Adapter.ShowToast(LocalizableStrings.OnlyOneWorkOrderPerProductCode);
                return true;
            }

            if (Action.SelectedWorkOrders.Any(wo => wo.LotNumber.HasValue()))
            {
                Adapter.PlaySound(Sound.ScanFailed);
                Adapter.ShowToast(LocalizableStrings.WorkOrderWithLotNumberAlreadySelected);
                return true;
            }

            if (!workOrder.LotNumber.HasValue()) return false;

            if (Action.SelectedWorkOrders.Any())
            {
                Adapter.PlaySound(Sound.ScanFailed);
                Adapter.ShowToast(LocalizableStrings.WorkOrderWithLotNumberNotAllowed);
                return true;
            }

            // The && short-circuits, so the confirmation is awaited only when some existing asset
            // mismatches the candidate's product code. A confirmed answer lets the selection
            // through.
            return Action.AllAssets.Any(a => DoNotMatch(a, workOrder.ProductCodeId)) &&
                   !(await Action.ConfirmChangeAndRemoveAllAssets(Adapter));
        }

        /// <summary>
        /// A container mismatches when any item inside it has a different or null product code, and
        /// an empty container never mismatches. Any other entry mismatches when its product code is
        /// null or different.
        /// </summary>
        private bool DoNotMatch(IAssetEntry assetEntry, int productCodeId)
        {
            return assetEntry switch
            {
                ContainerEntry container => container.AssetsInContainer.Any(ae => ae.ProductCode?.Id != productCodeId),
                _ => assetEntry.ProductCode is null || assetEntry.ProductCode.Id != productCodeId
            };
        }

        /// <summary>
        /// Adapter-to-action direction of the sync. It runs when the user changes the list.
        /// </summary>
        private void OnSelectionChanged()
        {
            Action.SelectedWorkOrders = Adapter.SelectedWorkOrders;
            SaveCrashRecovery();
            ReevaluateCanContinue();
        }

        private bool IsDuplicateProductCodeSelection(WorkOrderInfo selectedWorkOrder)
        {
            return
                Action.SelectedWorkOrders.DoesNotContain(selectedWorkOrder) &&
                Action.SelectedWorkOrders.Any(wo => wo.ProductCodeId == selectedWorkOrder.ProductCodeId);
        }

        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();

            ReevaluateCanContinue();
        }

        private void ReevaluateCanContinue()
        {
            // Example: with zero selections and RequireWorkOrdersDuringFill true, Continue is
            // disabled.
            Adapter.CanContinue = Action.SelectedWorkOrders.Any() || !deviceConfig.RequireWorkOrdersDuringFill;
        }

        protected override void BeforeNext()
        {
            base.BeforeNext();

            // ToList hands the action a separate list instead of the adapter's collection.
            Action.SelectedWorkOrders = Adapter.SelectedWorkOrders.ToList();
        }

        private void CancelSelect()
        {
            // Clears the adapter's selection and sends it through the same path as a user change,
            // so crash recovery and CanContinue follow.
            Adapter.SelectedWorkOrders = null;
            OnSelectionChanged();
        }

        private async Task Scan()
        {
            var options = new ScanItemsOptions
            {
                Title = LocalizableStrings.ScanAnItemPrompt,
                ItemType = ScanItemType.Any,
                Instructions = LocalizableStrings.ScanWorkOrderInstructions,
                NotifyUser = false
            };

            // Only the first scanned item is used. An empty result ends silently, with no sound.
            var resultItems = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, options);
            if (resultItems.None()) return;

            await ParseScan(resultItems[0]);
        }

        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            // Hardware scans are wrapped as ScannedItem so they share ParseScan with camera scans.
            var scannedItem = ScannedItem.FromHardwareScan(value);
            await ParseScan(scannedItem);

            await Task.CompletedTask;
        }

        private async Task ParseScan(ScannedItem scannedItem)
        {
            // Stays false when the tag is unreadable or matches no eligible order, which produces
            // failure feedback.
            var scanSuccess = false;
            var scannedValue = scannedItem.TagValueOrDefault();
            if (scannedValue is not null)
            {
                // Matching is case-insensitive. Scanning an already selected order offers to
                // remove it rather than adding it again.
                var selectedWorkOrder = Action.SelectedWorkOrders.FirstOrDefault(wo => wo.WorkOrderNumber.EqualsIgnoreCase(scannedValue));
                if (selectedWorkOrder is not null)
                {
                    Adapter.PlaySound(Sound.SelectionNeeded);
                    if (!await Adapter.ConfirmAsync(
                        LocalizableStrings.WorkOrderAlreadySelectedTitle,
                        LocalizableStrings.WorkOrderAlreadySelectedMessageX0.FormatUsing(scannedValue),
                        LocalizableStrings.ButtonRemoveWorkOrder,
                        LocalizableStrings.ButtonCancel))
                    {
                        NotifyUser(false);
                        return;
                    }

                    Action.SelectedWorkOrders.Remove(selectedWorkOrder);
                    OnActionChanged();
                    NotifyUser(true);
                    return;
                }

                var scannedWorkOrder = Action.EligibleWorkOrders.FirstOrDefault(wo => wo.WorkOrderNumber.EqualsIgnoreCase(scannedValue));
                if (scannedWorkOrder is not null)
                {
                    // Returns without calling NotifyUser, leaving any feedback to
                    // IsInvalidSelection.
                    if (await IsInvalidSelection(scannedWorkOrder)) return;

                    Action.SelectedWorkOrders.Add(scannedWorkOrder);
                    OnActionChanged();
                    scanSuccess = true;
                }
            }

            NotifyUser(scanSuccess);
        }
        /// <summary>
        /// Action-to-adapter direction of the sync, used after scans edit the action's list
        /// directly.
        /// </summary>
        private void OnActionChanged()
        {
            Adapter.SelectedWorkOrders = Action.SelectedWorkOrders;
            SaveCrashRecovery();
            ReevaluateCanContinue();
        }

    }
}
