/*
 * Runs the asset-entry screen of a maintenance work order. It wires adapter callbacks for
 * scanning, keyed entry, grid taps, swipes and menu actions, then turns each result into changes
 * on the shared Action state: service items with their assets, hard goods, and lot-number
 * quantities. Assets attach only to the service line items selected in the grid. Compound hardware
 * scans instead add hard-good quantity by product code and lot. After most changes the controller
 * revalidates, saves crash recovery and rebuilds the grid rows from
 * Action.GetCombinedOrderLineItemData, reapplying the previous selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// Adapter, Action and ServerConfig come from the base class. Every handler here reads and
    /// writes the same Action instance, so grid rows and the Action's selection must be kept in
    /// step by the methods below.
    /// </summary>
    public class MaintenanceWorkOrderEnterAssetsController : BaseActionController<IMaintenanceWorkOrderEnterAssetsAdapter, MaintenanceWorkOrderAction, MaintenanceWorkOrderEnterAssetsController>
    {
        /// <summary>
        /// Lookup list id passed to GetCustomAssetInfo in CheckWorkOrderMismatch. The value stored
        /// on the scanned asset under this list is compared with the current order number.
        /// </summary>
        private const int WorkOrderItemReferenceNumberLookupListId = 1447;

        private readonly DeviceConfig deviceConfig;
        private readonly IEventTracker eventTracker;
        private readonly INetworkStatusProvider networkStatusProvider;
        private readonly INavigationProvider navigationProvider;
        private readonly AssetEntryService assetEntryService;
        private readonly AssetEntryValidator assetEntryValidator;
        private readonly IGeolocationApplicator geolocationApplicator;
        private readonly AssetAlertDisplayService assetAlertDisplayService;
        private readonly IGeolocationService geolocationService;
        private readonly IPreferencesManager preferencesManager;
        private readonly HardGoodProductCodeRepository hardGoodProductCodeRepository;
        private readonly ICompoundScanValidator compoundScanValidator;
        private readonly IMaintenanceOrderRepository maintenanceOrderRepository;

        /// <summary>
        /// Resolves collaborators from the IoC container when the controller is built, so every
        /// dependency below must already be registered.
        /// </summary>
        public MaintenanceWorkOrderEnterAssetsController(IMaintenanceWorkOrderEnterAssetsAdapter adapter)
            : base(adapter)
        {
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            eventTracker = IoC.Resolve<IEventTracker>();
            navigationProvider = IoC.Resolve<INavigationProvider>();
            assetEntryValidator = IoC.Resolve<AssetEntryValidator>();
            geolocationApplicator = IoC.Resolve<IGeolocationApplicator>();
            assetAlertDisplayService = IoC.Resolve<AssetAlertDisplayService>();
            // A fresh geolocation service is created from the factory rather than resolved. It is
            // only handed to MaintenanceOrderService.CompleteOrder.
            geolocationService = IoC.Resolve<IGeolocationServiceFactory>().Create();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            hardGoodProductCodeRepository = IoC.Resolve<HardGoodProductCodeRepository>();
            compoundScanValidator = IoC.Resolve<ICompoundScanValidator>();
            maintenanceOrderRepository = IoC.Resolve<IMaintenanceOrderRepository>();
            // Built directly from Adapter and Action.ScanOptions, so Action must already be
            // available once the base constructor has run.
            assetEntryService = new AssetEntryService(Adapter, Action.ScanOptions);
            networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
        }

        /// <summary>
        /// Order matters here. Scan and photo handlers are attached first. Server line items are
        /// pulled only while online, so the first grid build includes them. Validate runs last so
        /// Continue reflects any service items already on the Action.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            InitializeScanning();
            InitializePhotoCapture();

            if (networkStatusProvider.IsOnline)
                await Action.UpdateServerLineItems(Adapter);

            InitializeAssetGrid();
            InitializeMenuItems();
            Validate();
        }

        /// <summary>
        /// After the base refresh, rows are rebuilt so asset counts and lines match the current
        /// Action state.
        /// </summary>
        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            UpdateAssetGridRows();
        }

        /// <summary>
        /// Applies a hard-good entry with replace semantics, keyed by product code id, owner flag
        /// id and line number. Any existing entry with that key is removed. The new one is added
        /// only if it has a quantity, so an entry without quantity acts as a delete.
        /// SingleOrDefault throws if two entries share a key, so at most one entry per key must
        /// ever exist.
        /// </summary>
        private void AddHardGoodEntry(HardGoodEntry entry)
        {
            if (entry == null)
                return;

            var existingEntry =
                Action.HardGoods.SingleOrDefault(
                    hg =>
                        hg.HardGoodProductCodeId == entry.HardGoodProductCodeId &&
                        hg.OrderItemOwnerFlagId == entry.OrderItemOwnerFlagId && hg.LineNumber == entry.LineNumber);

            if (existingEntry != null)
                Action.RemoveHardGood(existingEntry);

            if (entry.HasQuantity)
                Action.AddHardGood(entry);

            Validate();
            SaveCrashRecovery();
            UpdateAssetGridRows();
        }

        /// <summary>
        /// Clears the grid selection and the Action's selected service codes together so the two
        /// never disagree.
        /// </summary>
        private void DeselectAllLineItems()
        {
            Adapter.AssetGridComponent.DeselectAll();
            Action.SelectedServiceProductCodes = new List<ServiceProductCode>();
        }

        private async Task KeyIn()
        {
            await GetAssetsUsing(MobileViews.ManualAssetEntry, LocalizableStrings.TapHoldServiceItemBeforeAssetEntry);
        }

        /// <summary>
        /// Opens the given entry view as a modal with the scan options and the assets already
        /// shared by all selected service lines. A null result makes SaveAssets return early, but
        /// rows are rebuilt either way.
        /// </summary>
        private async Task GetAssetsUsing(MobileViews mobileView, string noItemsSelectedMessage)
        {
            var result =
            await navigationProvider.ShowModalAsync<List<ItemEntryResult>>(
                Adapter, mobileView, Action.ScanOptions, AssetsOnAllSelectedServiceItems
            );
            SaveAssets(result?.ToArray(), noItemsSelectedMessage);
            UpdateAssetGridRows();
        }

        /// <summary>
        /// Only service-item lines among the selection; a selected hard-goods line is ignored for
        /// asset entry. Recomputed on every access from the grid.
        /// </summary>
        private List<OrderLineItem> SelectedServiceLineItems
        {
            get
            {
                return
                    Adapter.AssetGridComponent.SelectedOrderLineItems.Where(x => x.IsServiceItemLineItem)
                        .ToList();
            }
        }

        /// <summary>
        /// Assets present on every selected line's service item entry, i.e. their intersection.
        /// Example: line A holds {x, y} and line B holds {y}, so the result is {y}.
        /// </summary>
        private List<IEnteredItem> AssetsOnAllSelectedServiceItems
        {
            get
            {
                // Maps each selected line to its matching entry. ToDictionary requires the
                // selected lines to be distinct objects and throws on a duplicate.
                var lineItemToServiceItemEntryMap =
                    Adapter.AssetGridComponent.SelectedOrderLineItems.ToDictionary(x => x, MatchingServiceItemEntryFor)
                           .ToArray();
                // If any selected line has no entry yet, the intersection is empty by definition,
                // so an empty list is returned early. An empty selection also ends up empty.
                if (
                    lineItemToServiceItemEntryMap.Any(l => l.Value == null)
                    )
                    return new List<IEnteredItem>();

                // Flattens all assets, drops duplicates by asset id, serial number and tag value,
                // then keeps only those found in every entry's Assets. Contains relies on the
                // asset type's equality.
                return
                    lineItemToServiceItemEntryMap.SelectMany(x => x.Value.Assets)
                        .DistinctBy(x => new {x.AssetId, x.SerialNumber, TagValue = x.TagValueOrDefault()})
                        .ToList()
                        .Where(
                            x =>
                                lineItemToServiceItemEntryMap.All(si => si.Value.Assets.Contains(x)))
                        .OfType<IEnteredItem>()
                        .ToList();
            }
        }

        /// <summary>
        /// An entry matches a line by service product code id and line number; the first match
        /// wins. Null-conditionals let a null line or code compare as null ids instead of throwing.
        /// </summary>
        private MaintenanceServiceItemEntry MatchingServiceItemEntryFor(OrderLineItem lineItem)
        {
            return Action.MaintenanceServiceItems.FirstOrDefault(
                x => x.ServiceProductCode?.Id == lineItem?.ServiceProductCode?.Id && x.LineNumber == lineItem?.LineNumber
            );
        }

        /// <summary>
        /// Starts the add-service-item workflow restricted to service product codes.
        /// HandleServiceItemResult receives no existing entry or line, so a new entry is created
        /// with line number -1. The selection is cleared even when the workflow is canceled.
        /// </summary>
        private async Task AddServiceLineItem()
        {
            var result =
                await
                    navigationProvider
                        .StartSecondaryWorkflow<EditMaintenanceServiceItemResult>
                        (
                            Adapter, SecondaryWorkflowType.AddMaintenanceServiceItem
                            , new SelectMaintenanceProductOptions
                            {
                                ViewTitle = LocalizableStrings.ViewTitleSelectServiceProduct,
                                SearchOptions = SearchOptions.ServiceProductCodesOnly(Action.ActionId)
                            }
                        );

            HandleServiceItemResult(result, null, null);
            DeselectAllLineItems();
        }

        /// <summary>
        /// Starts the add-hard-goods workflow, which also collects an owner flag. A null result
        /// leaves assetEntry null; AddHardGoodEntry then does nothing, and only the selection is
        /// cleared.
        /// </summary>
        private async Task AddHardGoodLineItem()
        {
            var result =
                await
                    navigationProvider
                        .StartSecondaryWorkflow<ProductEntryResult>
                        (
                            Adapter, SecondaryWorkflowType.MaintenanceAddHardGoods
                            , new SelectMaintenanceProductOptions
                            {
                                ViewTitle = LocalizableStrings.ViewTitleSelectHardGoodsProduct,
                                SearchOptions = SearchOptions.HardGoodProductCodesOnly(Action.ActionId),
                                CollectOrderItemOwnerFlag = true
                            }
                        );
            var assetEntry = result?.HardGoodEntry;
            if (assetEntry != null)
            {
                if (result.LotNumberQuantities != null)
                {
                    // Looks for an existing order line this unlined entry can be folded into,
                    // matched by product, owner flag and notes.
                    var orderItemLine = MatchOrderItemLine(assetEntry.LineNumber, assetEntry.HardGoodProductCode, assetEntry.OrderItemOwnerFlagId, assetEntry.Notes);
                    var updatedLotNumberQuantities = result.LotNumberQuantities;
                    if (orderItemLine != null)
                    {
                        // Example: the existing line has lots L1=2, and the result adds L1=1 and
                        // L2=3. The merge gives L1=3 and L2=3, so Quantity becomes 6 and the entry
                        // takes over the line's number.
                        updatedLotNumberQuantities = MergeLotNumberQuantities(result.LotNumberQuantities, orderItemLine);
                        assetEntry.Quantity = updatedLotNumberQuantities.Sum(lq => lq.Quantity);
                        assetEntry.LineNumber = orderItemLine.LineNumber;
                    }
                    // Lot state is written for the matched line's number, or for -1 when no line
                    // matched.
                    ReplaceLotActionStateForLine(assetEntry.HardGoodProductCode, assetEntry.OrderItemOwnerFlagId, orderItemLine?.LineNumber ?? -1, assetEntry.Notes,  updatedLotNumberQuantities);
                }
            }

            AddHardGoodEntry(assetEntry);
            DeselectAllLineItems();
        }

        /// <summary>
        /// Starts from a new list holding the line's current lots, or an empty list. The list
        /// itself is new, but its elements are the same objects returned by
        /// CreateLotNumbersWithQuantity, so the += below changes those objects. Lots match by exact
        /// lot number string; unmatched lots are appended as new objects.
        /// </summary>
        private List<LotNumberWithDecimalQuantity> MergeLotNumberQuantities(List<LotNumberWithDecimalQuantity> resultLotNumberQuantities, OrderLineItem orderItemLine)
        {
            var lotNumbers = new List<LotNumberWithDecimalQuantity>(Action.CreateLotNumbersWithQuantity(orderItemLine) ?? new List<LotNumberWithDecimalQuantity>());
            foreach (var newLot in resultLotNumberQuantities)
            {
                var match = lotNumbers.FirstOrDefault(l => l.LotNumber == newLot.LotNumber);
                if (match != null)
                    match.Quantity += newLot.Quantity;
                else
                    lotNumbers.Add(new LotNumberWithDecimalQuantity() { LotNumber = newLot.LotNumber, Quantity = newLot.Quantity});
            }

            return lotNumbers;
        }

        /// <summary>
        /// Only entries not yet on a line (line number -1) are matched. Any other line number
        /// returns null, so no merge happens. hardGoodProductCode must then be non-null. Owner flag
        /// ids compare with null equal to null, and notes must be exactly equal.
        /// </summary>
        private OrderLineItem MatchOrderItemLine(decimal lineNumber, HardGoodProductCode hardGoodProductCode, int? ownershipFlagId, string notes)
        {
            if (lineNumber != -1)
                return null;

            var orderItemLine = Action.GetCombinedOrderLineItemData().FirstOrDefault(hg => hg.HardGoodProductCode?.Id == hardGoodProductCode.Id &&
                                                                                            hg.OrderItemOwnerFlag?.Id == ownershipFlagId &&
                                                                                            notes == hg.Notes);
            if (orderItemLine != null)
                return orderItemLine;

            return null;
        }

        private async Task OnAddNote()
        {
            // The modal is seeded with the current record notes. A null result leaves them
            // unchanged, but crash recovery is saved in either case.
            string notes =
                await
                    navigationProvider.ShowModalAsync<string>
                        (Adapter, MobileViews.EnterNote, null, Action.GetActionData<string>(ActionDataType.RecordNotes));

            if (notes != null)
                Action.SetActionData(ActionDataType.RecordNotes, notes);

            SaveCrashRecovery();
        }

        private Task OnLineItemLongPress(OrderLineItem item)
        {
            return HandleSelection(item);
        }

        /// <summary>
        /// Toggles selection of a service line. A null or non-service line only gives a negative
        /// notification. The row index comes from IndexOf, so the item must be the same as one in
        /// LineItems under its equality.
        /// </summary>
        private Task HandleSelection(OrderLineItem item)
        {
            if (item == null || !item.IsServiceItemLineItem)
            {
                NotifyUser(false);
                return Task.CompletedTask;
            }

            var index = Adapter.AssetGridComponent.LineItems.ToList().IndexOf(item);

            if (Adapter.AssetGridComponent.SelectedOrderLineItems.Contains(item))
                Adapter.AssetGridComponent.UnselectLineItem(index);
            else
                Adapter.AssetGridComponent.SelectLineItem(index);

            // Mirrors the grid's new selection into the Action so later workflows see the same
            // service codes.
            Action.SelectedServiceProductCodes = Adapter.AssetGridComponent.SelectedOrderLineItems.Select(s => s.ServiceProductCode).ToList();
            NotifyUser(true);
            return Task.CompletedTask;
        }

        /// <summary>
        /// While any line is selected, a tap only toggles selection, so the user can build a
        /// multi-selection. Otherwise the tap opens a quantity editor for hard goods or the service
        /// item editor.
        /// </summary>
        private async Task OnLineItemPressed(OrderLineItem item)
        {
            if (Adapter.AssetGridComponent.SelectedOrderLineItems.Any())
            {
                await HandleSelection(item);
                return;
            }

            if (item.IsHardGoodsLineItem)
            {
                var result =
                    await
                        navigationProvider
                            .StartSecondaryWorkflow<ProductEntryResult>
                            (
                                Adapter, SecondaryWorkflowType.MaintenanceWorkOrderEnterQuantity,
                                MaintenanceWorkOrderEnterQuantityOptions.From(item, Action), item
                            );
                if (result?.HardGoodEntry != null)
                {
                    if (result.LotNumberQuantities != null)
                    {
                        // Lot state is stored under the tapped line's own owner flag and line
                        // number, not the entry's, before the entry replaces any previous one.
                        ReplaceLotActionStateForLine(result.HardGoodEntry.HardGoodProductCode,
                            item.OrderItemOwnerFlag?.Id,
                            item.LineNumber,
                            result.HardGoodEntry.Notes,
                            result.LotNumberQuantities);
                    }

                    AddHardGoodEntry(result.HardGoodEntry);
                }
            }
            else if (item.IsServiceItemLineItem)
                await EditServiceLineItem(item);

            UpdateAssetGridRows();
        }

        /// <summary>
        /// The matching entry may be null for a line not yet worked. The Action's selection is
        /// narrowed to this line's code before the workflow starts, replacing any earlier
        /// selection.
        /// </summary>
        private async Task EditServiceLineItem(OrderLineItem lineItem)
        {
            var serviceItem = Action.ServiceItems.OfType<MaintenanceServiceItemEntry>().MatchingLineItem(lineItem);
            var options = EditMaintenanceServiceItemOptions.For(lineItem, serviceItem);
            Action.SelectedServiceProductCodes = new List<ServiceProductCode> { options.ServiceProductCode };
            var result = await navigationProvider.StartSecondaryWorkflow<EditMaintenanceServiceItemResult>(Adapter,
                        SecondaryWorkflowType.EditMaintenanceServiceItem, options);

            HandleServiceItemResult(result, serviceItem, lineItem);
        }

        /// <summary>
        /// A null or canceled result changes nothing. A delete removes only an existing entry and
        /// returns without revalidating or saving. Otherwise the entry is created if needed, and
        /// its notes, resolution code and whole asset list are overwritten. Action assets are then
        /// synchronized before crash recovery is saved, so the saved state is consistent.
        /// </summary>
        private void HandleServiceItemResult(EditMaintenanceServiceItemResult result, MaintenanceServiceItemEntry serviceItem, OrderLineItem lineItem)
        {
            if (result == null || result.WasCanceled)
                return;

            if (result.IsDeletingServiceItem)
            {
                if (serviceItem != null)
                    Action.RemoveServiceItem(serviceItem);
                return;
            }

            if (serviceItem == null)
                serviceItem = CreateNewServiceItemEntry(result, lineItem);

            serviceItem.Notes = result.Notes;
            serviceItem.ResolutionCode = result.ResolutionCode;
            serviceItem.Assets = result.Assets;
            Action.SynchronizeActionAndServiceItemAssets();
            SaveCrashRecovery(Action);
            Validate();
            UpdateAssetGridRows();
        }

        /// <summary>
        /// A line number of -1 marks a service item added from the menu rather than from a grid
        /// line. The entry is added to the Action before its fields are filled in by the caller.
        /// </summary>
        private MaintenanceServiceItemEntry CreateNewServiceItemEntry(EditMaintenanceServiceItemResult result, OrderLineItem lineItem)
        {
            var serviceItem = new MaintenanceServiceItemEntry
            {
                LineNumber = lineItem?.LineNumber ?? -1,
                ServiceProductCode = result.ServiceProductCode
            };

            Action.AddServiceItem(serviceItem);

            return serviceItem;
        }

        /// <summary>
        /// Swipe-to-complete sets the hard good's quantity to the ordered ship quantity, creating
        /// the entry if missing. An existing entry is changed in place rather than replaced. Grid
        /// rows are not rebuilt here.
        /// </summary>
        private void OnSetHardGoodsCompleted(OrderLineItem lineItem)
        {
            var hg =
                Action.HardGoods.SingleOrDefault(
                    a =>
                        a.HardGoodProductCodeId == lineItem.HardGoodProductCode.Id &&
                        a.OrderItemOwnerFlagId == lineItem.OrderItemOwnerFlag?.Id && a.LineNumber == lineItem.LineNumber);
            if (hg == null)
            {
                hg = new HardGoodEntry
                {
                    HardGoodProductCode = lineItem.HardGoodProductCode,
                    OrderItemOwnerFlagId = lineItem.OrderItemOwnerFlag?.Id,
                    LineNumber = lineItem.LineNumber,
                    Notes = lineItem.Notes
                };
                Action.AddHardGood(hg);
            }
            hg.Quantity = lineItem.OrderedHardGoodShipQuantity;
            Validate();
            eventTracker.TrackEvent("Swipe Maintenance Hard Goods Complete");
            SaveCrashRecovery();
        }

        /// <summary>
        /// Read-only display of the order's comments; the modal's result is ignored.
        /// </summary>
        private async Task OnViewOrderNotes()
        {
            await
                navigationProvider.ShowModalAsync<string>
                    (
                        Adapter, MobileViews.OrderNotes, null,
                        new OrderNotes {Label = LocalizableStrings.LabelMaintenanceNotes, Notes = Action.Order.OrderCommentsToDisplay}
                    );
        }

        private async Task OpenPhotoGallery()
        {
            await navigationProvider.ShowModalAsync(Adapter, MobileViews.PhotoGalleryModal, new PhotoGalleryOptions {PhotoGalleryModalType = PhotoGalleryModalType.MaintenanceWorkOrder});
        }

        private async Task Scan()
        {
            await GetAssetsUsing
            (
                MobileViews.ScanAssets, LocalizableStrings.TapHoldServiceItemBeforeScanning
            );
        }

        /// <summary>
        /// Applies entry results. It returns early when the array is null or no result carries an
        /// asset or compound scan.
        /// </summary>
        private void SaveAssets(ItemEntryResult[] assetEntryResults, String noItemsSelectedMessage)
        {
            if (assetEntryResults == null || assetEntryResults.All(x => x.Asset == null && x.ScannedCompoundResult == null))
                return;

            //handle hardware compound scans
            List<ItemEntryResult> scannedCompoundResults = assetEntryResults.Where(r => r.ScannedCompoundResult != null && r.ScannedCompoundResult.Any()).ToList();
            // Compound scans need no selection. The toast and negative notification are used only
            // when there is neither a selected service line nor a compound result.
            if (!SelectedServiceLineItems.Any() && !scannedCompoundResults.Any())
            {
                Adapter.ShowToast(noItemsSelectedMessage);
                NotifyUser(false);
                return;
            }
            if (scannedCompoundResults.Any())
            {
                foreach (ItemEntryResult ser in scannedCompoundResults)
                {
                    // Takes the lot value and the product code value from the scan parts. The
                    // first repository match is used; a product code with no match is skipped
                    // without notice.
                    string lotNumberValue = ser.ScannedCompoundResult.FirstOrDefault(c => c.Type == ScanItemType.LotNumber)?.Value;
                    string productCodeValue = ser.ScannedCompoundResult.FirstOrDefault(c => c.Type == ScanItemType.ProductCode || c.Type == ScanItemType.HardGood)?.Value ?? string.Empty;
                    var hardGoodProductCode = hardGoodProductCodeRepository.SearchHardGoodProductCodes(productCodeValue).FirstOrDefault();
                    if (hardGoodProductCode != null)
                        HandleCompoundScan(hardGoodProductCode, lotNumberValue);
                }
            }

            //just asset entries from here on
            var realAssetEntryResults = assetEntryResults;

            // Each selected service line gets the assets, and an entry is created for a line that
            // has none. When nothing is selected, plain assets are dropped here.
            if (SelectedServiceLineItems.Any())
            {
                if (realAssetEntryResults.Any(ae => ae.Asset != null))
                {
                    foreach (OrderLineItem lineItem in SelectedServiceLineItems)
                    {
                        var serviceItem = MatchingServiceItemEntryFor(lineItem);

                        if (serviceItem == null)
                        {
                            serviceItem = new MaintenanceServiceItemEntry
                            {
                                ServiceProductCode = lineItem.ServiceProductCode,
                                LineNumber = lineItem.LineNumber,
                                Assets = new List<AssetEntry>()
                            };
                            Action.AddServiceItem(serviceItem);
                        }

                        // Results with errors are skipped. Matches keeps an asset from being added
                        // twice to the same entry, so rescanning is harmless.
                        foreach (ItemEntryResult result in realAssetEntryResults.Where(r => !r.HasError && r.Asset != null))
                        {
                            serviceItem.Assets = serviceItem.Assets ?? new List<AssetEntry>();
                            if (!serviceItem.Assets.Any(a => a.Matches(result.Asset)))
                                serviceItem.Assets.Add(result.Asset);
                        }
                    }
                    // Runs once after every selected entry is updated, so the Action's asset list
                    // reflects all of them.
                    Action.SynchronizeActionAndServiceItemAssets();
                }
            }

            Validate();
            SaveCrashRecovery();
        }

        /// <summary>
        /// Counts are updated on the new line data first. The selection is read before LineItems is
        /// replaced and then reapplied to the new rows.
        /// </summary>
        private void UpdateAssetGridRows()
        {
            var lineItems = Action.GetCombinedOrderLineItemData();

            UpdateAssetQuantities(lineItems);

            var selectedLineItems = Adapter.AssetGridComponent.SelectedOrderLineItems;
            Adapter.AssetGridComponent.LineItems = lineItems;
            RecreateOrderLineItemSelections(selectedLineItems);
        }

        /// <summary>
        /// A service line's actual quantity is the asset count of its matching entry, or 0 when
        /// there is no entry or no asset list.
        /// </summary>
        private void UpdateAssetQuantities(List<OrderLineItem> lineItems)
        {
            foreach (OrderLineItem lineItem in lineItems.Where(x => x.IsServiceItemLineItem))
            {
                var serviceItemEntry = MatchingServiceItemEntryFor(lineItem);
                lineItem.ActualServiceItemQuantity = serviceItemEntry?.Assets?.Count ?? 0;
            }
        }

        /// <summary>
        /// Each prior selection is mapped to the first row with the same service product code id; a
        /// line without a code matches the first row without one. Selections with no such row are
        /// dropped, and the Action's codes are reset from the result.
        /// </summary>
        private void RecreateOrderLineItemSelections(IEnumerable<OrderLineItem> selectedLineItems)
        {
            foreach(var selectedItem in selectedLineItems)
            {
                int index = Adapter.AssetGridComponent.LineItems.ToList()
                    .FindIndex(x => x.ServiceProductCode?.Id == selectedItem.ServiceProductCode?.Id);
                
                if (index >= 0)
                    Adapter.AssetGridComponent.SelectLineItem(index);
            }

            Action.SelectedServiceProductCodes = Adapter.AssetGridComponent.SelectedOrderLineItems.Select(s => s.ServiceProductCode).ToList();
        }

        /// <summary>
        /// Connectivity changes rerun Validate so the offline warning appears or clears at once.
        /// </summary>
        protected override Task OnNetworkConnected()
        {
            Validate();
            return Task.CompletedTask;
        }

        protected override Task OnNetworkDisconnected()
        {
            Validate();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Moving on is gated only by the hard-goods check; the asset rule is enforced through
        /// CanContinue.
        /// </summary>
        protected override async Task<bool> ValidateNextAsync()
        {
            return await ValidateRequiredHardGoodsAreAdded();
        }

        /// <summary>
        /// The warning text is empty while online. Continue is enabled only when at least one
        /// service item holds an asset. Every service item's Assets must be non-null for this
        /// check.
        /// </summary>
        private void Validate()
        {
            Adapter.WarningMessage = networkStatusProvider.IsOffline
                ? LocalizableStrings.MaintenanceWorkOrderDeviceOfflineWarning
                : string.Empty;
            var hasAssets = Action.MaintenanceServiceItems.Any(a => a.Assets.Any());

            Adapter.CanContinue = hasAssets;
        }

        /// <summary>
        /// Keeps one lot record per product, owner flag, line number and notes key in the action
        /// data. The old record is removed and the new one appended. With a null product code
        /// nothing is added or removed, but the list is still written back and saved. The stored
        /// list is assumed to be non-null.
        /// </summary>
        private void ReplaceLotActionStateForLine(HardGoodProductCode hardGoodProductCode, int? ownershipFlagId,
            decimal lineNumber, string notes, List<LotNumberWithDecimalQuantity> lotNumberQuantities)
        {
            var lotNumbersWithQuantity =
                Action.GetActionData<List<OrderLineItem>>(ActionDataType.MaintenanceHardGoodLotNumbersWithQuantity);

            var orderLineItem = new OrderLineItem
            {
                OrderItemOwnerFlag = ownershipFlagId.NullOr(o => new OrderItemOwnerFlag { Id = o}),
                LineNumber = lineNumber,
                Notes = notes,
                LotNumbers = lotNumberQuantities
            };
            if (hardGoodProductCode != null)
            {
                orderLineItem.HardGoodProductCode = hardGoodProductCode;
                lotNumbersWithQuantity.RemoveAll(hg => hg.HardGoodProductCode.Id == hardGoodProductCode.Id &&
                                                       hg.OrderItemOwnerFlag?.Id == ownershipFlagId && lineNumber == hg.LineNumber && notes == hg.Notes);

                lotNumbersWithQuantity.Add(orderLineItem);
            }
            
            Action.SetActionData(ActionDataType.MaintenanceHardGoodLotNumbersWithQuantity, lotNumbersWithQuantity);
            SaveCrashRecovery();
        }

        /// <summary>
        /// Callbacks are attached before the first build so taps on the new rows are handled. Ship
        /// totals are hidden on this screen.
        /// </summary>
        private void InitializeAssetGrid()
        {
            Adapter.LastAddedAssetIdentifier = null;
            Adapter.AssetGridComponent.ShowShipTotalQuantities = false;

            Adapter.AssetGridComponent.LineItemSelected = OnLineItemPressed;
            Adapter.AssetGridComponent.LineItemOnLongPress = OnLineItemLongPress;
            Adapter.AssetGridComponent.SetHardGoodsCompleted = OnSetHardGoodsCompleted;
            Adapter.AssetGridComponent.OnPullDownGesture = HandlePullDownGesture;
            Adapter.AssetGridComponent.OnSelectionChanged = OnSelectionChanged;

            UpdateAssetGridRows();
        }

        /// <summary>
        /// Keeps the Action's selected service codes in step with any grid-driven selection change.
        /// </summary>
        private void OnSelectionChanged()
        {
            Action.SelectedServiceProductCodes = Adapter.AssetGridComponent.SelectedOrderLineItems.Select(s => s.ServiceProductCode).ToList();
        }

        /// <summary>
        /// When offline the user is told the status cannot be fetched, yet the update is still
        /// attempted and the rows are rebuilt.
        /// </summary>
        private async Task HandlePullDownGesture()
        {
            if (networkStatusProvider.IsOffline)
                Adapter.ShowToast(LocalizableStrings.CannotGetOrderLineItemStatus);

            await Action.UpdateServerLineItems(Adapter);
            UpdateAssetGridRows();
        }

        /// <summary>
        /// The hard-goods menu item appears only when the device allows hard goods, and order notes
        /// only for a planned order.
        /// </summary>
        private void InitializeMenuItems()
        {
            Adapter.AddNote = OnAddNote;
            Adapter.AddServiceLineItem = AddServiceLineItem;
            
            if (deviceConfig.IsHardGoodsEnabled)
                Adapter.AddHardGoodLineItem = AddHardGoodLineItem;

            if (Action.HasPlannedOrder)
                Adapter.ViewOrderNotes = OnViewOrderNotes;

            Adapter.CompleteOrder = CompleteOrder;
        }

        private void InitializePhotoCapture()
        {
            // A missing generic config counts as enabled. Photo capture also needs the device
            // setting.
            bool photoCaptureEnabled = Action.GenericConfig?.PhotoCaptureEnabled ?? true;
            if (photoCaptureEnabled && deviceConfig.PhotoCaptureEnabled)
                Adapter.OpenPhotoGallery = OpenPhotoGallery;
        }

        /// <summary>
        /// Hardware barcode scans are accepted when preferred and RFID only as single scans. Keyed
        /// entry depends on the device setting.
        /// </summary>
        private void InitializeScanning()
        {
            Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
            Adapter.AcceptRfidScans = RfidScanAcceptance.SingleScanOnly;
            Adapter.Scan = Scan;

            if (deviceConfig.AllowKeyingInOfBarcodeDuringMaintenance)
                Adapter.KeyIn = KeyIn;
        }

        /// <summary>
        /// Handles a hardware scan. A compound hard-good scan is tried first and bypasses the
        /// selection requirement. Otherwise the scan is validated against assets shared by the
        /// selected lines, then resolved, checked for alerts, processed and checked for a work
        /// order mismatch before being saved. Every rejection returns before anything is stored.
        /// </summary>
        protected override async Task HardwareScanReceived(string value, TagType tagType)
        {
            if (HandleCompoundScan(value))
                return;

            if (!SelectedServiceLineItems.Any())
            {
                Adapter.ShowToast(LocalizableStrings.TapHoldServiceItemBeforeAssetEntry);
                NotifyUser(false);
                return;
            }

            Adapter.LastAddedAssetIdentifier = null;
            
            var assetEntry = assetEntryValidator.ValidateHardwareScan(value, AssetsOnAllSelectedServiceItems.OfType<AssetEntry>(),
                NotifyUser,
                s =>
                {
                    Adapter.ShowToast(s);
                });

            if (assetEntry == null)
                return;

            // The most recently added asset is passed to ResolveAsset as context for resolving
            // this one.
            var lastAddedAsset = Action.Assets.LastOrDefault();

            var assetEntryResult = await assetEntryService.ResolveAsset
            (
                Action,
                assetEntry.Tag,
                assetEntry.SerialNumber,
                lastAddedAsset,
                previousAssetEntries: AssetsOnAllSelectedServiceItems.OfType<AssetEntry>()
            );

            if (assetEntryResult.HasError)
            {
                Adapter.ShowToast(assetEntryResult.ErrorMessage);
                // Only notify when the resolver has not already given its own notification, so the
                // user is not signalled twice.
                if (assetEntryResult.HasNotNotified)
                    NotifyUser(false);

                return;
            }

            // When alerts are skipped for this tag type, the asset is flagged as having skipped
            // both lookup and note alerts instead of showing them.
            if (ShouldSkipAssetAlerts(tagType))
            {
                if (assetEntryResult.Asset != null)
                {
                    assetEntryResult.Asset.WasLookupAlertSkipped = true;
                    assetEntryResult.Asset.WasAssetNoteAlertSkipped = true;
                }
            }
            else
            {
                await assetAlertDisplayService.ProcessAlerts(Adapter, assetEntryResult, null);
            }

            if (assetEntryService.AssetEntryProcessor != null)
            {
                try
                {
                    var result = await assetEntryService.AssetEntryProcessor.ProcessAsync(new AssetEntryProcessorParameters
                    {
                        Adapter = Adapter.CastAs<IAdapter>(),
                        ItemEntryResult = assetEntryResult
                    });
                    // A false result rejects the scan before saving. Geolocation is applied only
                    // on success.
                    if (result)
                    {
                        geolocationApplicator.Apply(assetEntryResult.Asset);
                    }
                    else
                    {
                        NotifyUser(false);
                        return;
                    }
                }
                catch (Exception)
                {
                    // a failing processor does not stop the asset from being saved
                }
            }

            // Check if scanned asset belongs to a different work order
            if (deviceConfig.WarnWhenMaintenanceWorkOrderChanges)
            {
                if (!await CheckWorkOrderMismatch(assetEntryResult.Asset))
                {
                    NotifyUser(false);
                    return;
                }
            }

            // The selection was confirmed non-empty above, so the empty toast message is not
            // expected to be shown here.
            SaveAssets(new[] { assetEntryResult }, string.Empty);

            if (assetEntryResult.Asset != null)
                Adapter.LastAddedAssetIdentifier = assetEntryResult.Asset.DisplayNameWithProductCode;
            NotifyUser(true);
            UpdateAssetGridRows();
            Validate();
        }

        /// <summary>
        /// Returns true to let the scan proceed. That happens when the asset has no reference
        /// value, when the value equals the current order number, or when no local order has that
        /// number. Otherwise the user decides, and Yes keeps the asset.
        /// </summary>
        private async Task<bool> CheckWorkOrderMismatch(AssetEntry asset)
        {
            var scannedItemRefNum = asset?.GetCustomAssetInfo(WorkOrderItemReferenceNumberLookupListId)?.Value;
            var currentWorkOrderNumber = Action.Order?.OrderNumber;

            if (string.IsNullOrEmpty(scannedItemRefNum) || scannedItemRefNum == currentWorkOrderNumber)
                return true;

            // Verify the work order exists
            var workOrder = maintenanceOrderRepository.GetOrderByOrderNumber(scannedItemRefNum);
            if (workOrder == null)
                return true;

            var message = LocalizableStrings.ConfirmWorkOrderOverride.FormatUsing(scannedItemRefNum, currentWorkOrderNumber);
            return await Adapter.ConfirmAsync(LocalizableStrings.WorkOrderMismatchTitle, message, LocalizableStrings.Yes, LocalizableStrings.No);
        }

        /// <summary>
        /// Active only when compound scanning is enabled and a pattern is configured. A valid scan
        /// is consumed here and returns true, so it is never treated as an asset.
        /// </summary>
        private bool HandleCompoundScan(string value)
        {
            if (deviceConfig.EnableHardGoodCompoundScanningDuringMaintenance && !string.IsNullOrEmpty(deviceConfig.CompoundProductCodeLotPatternForMaintenance))
            {
                var (valid, result) = compoundScanValidator.ValidateCompoundScan(value);
                if (valid)
                {
                    decimal newQuantity = HandleCompoundScan(result.HardGoodProductCode, result.LotNumberValue);
                    // The called method returns the quantity before this scan, so +1 shows the new
                    // total. Example: 2 before gives 3 in the toast.
                    Adapter.ShowToast($"{result.HardGoodProductCode.Name} - {result.LotNumberValue} {newQuantity + 1}");
                    NotifyUser(true);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds one unit of a hard good for a scanned lot and returns the quantity held before the
        /// scan. It uses the first hard-goods line for the product, whatever its owner flag.
        /// </summary>
        private decimal HandleCompoundScan(HardGoodProductCode hardGoodProductCode, string lotNumberValue)
        {
            var ownerFlagRepo = IoC.Resolve<OrderItemOwnerFlagRepository>();
            var lineItemRecord = Action.GetCombinedOrderLineItemData()
                .FirstOrDefault(oli => oli.IsHardGoodsLineItem && oli.HardGoodProductCode?.Id == hardGoodProductCode.Id);
            OrderItemOwnerFlag orderItemOwnerFlag = null;
            decimal currentQuantity;
            // The line's owner flag and shipped total are used only when that line has an owner
            // flag. Otherwise the default flag and a starting quantity of 0 are used, even if a
            // line was found.
            if (lineItemRecord?.OrderItemOwnerFlag != null)
            {
                orderItemOwnerFlag = lineItemRecord.OrderItemOwnerFlag;
                currentQuantity = lineItemRecord.ActualShipQuantityTotal;
            }
            else
            {
                orderItemOwnerFlag = ownerFlagRepo.GetDefaultOwnerFlag();
                currentQuantity = 0;
            }

            decimal lineNumber;
            List<LotNumberWithDecimalQuantity> lotNumbersWithQuantity;
            // With no line, the entry is unlined (-1) with a single lot of quantity 1. With a
            // line, the scanned lot is incremented or appended. Example: lots L1=2 and a scan of
            // L1 give L1=3.
            if (lineItemRecord == null)
            {
                lineNumber = -1;
                lotNumbersWithQuantity = new List<LotNumberWithDecimalQuantity>()
                    {
                        new LotNumberWithDecimalQuantity() {LotNumber = lotNumberValue, Quantity = 1}
                    };
            }
            else
            {
                var lotNumbers = Action.CreateLotNumbersWithQuantity(lineItemRecord);
                var match = lotNumbers?.FirstOrDefault(l => l.LotNumber == lotNumberValue);
                lineNumber = lineItemRecord.LineNumber;
                if (match != null)
                {
                    match.Quantity += 1;
                    lotNumbersWithQuantity = lotNumbers;
                }
                else
                {
                    lotNumbersWithQuantity = lotNumbers ?? new List<LotNumberWithDecimalQuantity>();
                    lotNumbersWithQuantity.Add(new LotNumberWithDecimalQuantity()
                    { LotNumber = lotNumberValue, Quantity = 1 });
                }
            }

            // The entry's quantity is the previous total plus one. Lot state is written before
            // AddHardGoodEntry replaces the entry under the same key.
            var hardGoodEntry = new HardGoodEntry
            {
                Quantity = currentQuantity + 1,
                LineNumber = lineNumber,
                HardGoodProductCode = hardGoodProductCode,
                OrderItemOwnerFlagId = orderItemOwnerFlag?.Id,
                LotNumber = lotNumberValue,
                LotNumberWithQuantity = lotNumbersWithQuantity,
                Notes = string.Empty
            };
            ReplaceLotActionStateForLine(hardGoodEntry.HardGoodProductCode, hardGoodEntry.OrderItemOwnerFlagId, hardGoodEntry.LineNumber, hardGoodEntry.Notes, lotNumbersWithQuantity);

            AddHardGoodEntry(hardGoodEntry);

            return currentQuantity;
        }

        private async Task CompleteOrder()
        {
            // Completes the order without saving what was entered.
            await MaintenanceOrderService.CompleteOrder(Adapter, Action, ServerConfig,
                preferencesManager, eventTracker, geolocationService, saveEnabled: false);
        }

        /// <summary>
        /// Passes when any hard good is recorded. Otherwise the first service item whose product
        /// code requires hard goods asks for confirmation, and Yes allows moving on. With no such
        /// item it passes. Each service item's ServiceProductCode must be non-null.
        /// </summary>
        private async Task<bool> ValidateRequiredHardGoodsAreAdded()
        {
            if (Action.HardGoods.HasItems())
                return true;

            foreach (ServiceItemEntry serviceItem in Action.ServiceItems)
            {
                if (serviceItem.ServiceProductCode.IsHardGoodsRequired)
                {
                    return await Adapter.ConfirmAsync(LocalizableStrings.MaintenanceHardGoodsRequiredWarningTitle,
                        LocalizableStrings.MaintenanceHardGoodsRequiredWarningMessage,
                        LocalizableStrings.Yes, LocalizableStrings.No);
                }
            }

            return true;
        }
    }
}
