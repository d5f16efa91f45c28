/*
 * Builds and maintains the truck inventory summary screen for the signed-in user's inventory
 * location, showing what is on the truck since its last unload. On start, the controller fetches
 * the latest truck loads from the server when online and falls back to a locally cached result
 * otherwise. It then folds in amended items and recent hard-goods deliveries, caches the merged
 * list and fills the summary grid totals. The adapter receives callbacks for selecting a line item
 * and adding inventory. Both callbacks go through CacheAndAttemptSave, which stores an amend
 * action and refreshes the grid. ValidateLineItems decides the warning text and whether printing
 * is offered.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using Adapters;
    using Core.Processors;
    using Core.Responses;
    using Core.Services;
    using Data.Repositories.Reference;
    using Extensions;
    using Infrastructure;
    using Infrastructure.Interfaces;
    using Localization;
    using Models;
    using RestApi.Interface.Models;
    using TelviNix.Mobile.Models.Constants;
    using UI.Actions;
    using Microsoft.Maui.Devices;
    using Infrastructure.SecondaryWorkflows;
    using static Infrastructure.TruckInventoryCache;
    using Action = Actions.TruckLoadInventoryAction;

    /// <summary>
    /// Screen controller whose state lives in the base class's Action, a TruckLoadInventoryAction
    /// holding LineItems and SummaryItems, while the adapter carries the view-facing properties and
    /// callbacks.
    /// </summary>
    public class TruckLoadInventorySummaryController : BaseActionController<ITruckLoadInventorySummaryAdapter, TruckLoadInventoryAction, TruckLoadInventorySummaryController>
    {
        /// <summary>
        /// Holds completed deliveries per location, read together with the action cache when recent
        /// deliveries are reconciled against the loaded items.
        /// </summary>
        private readonly CompletedDeliveriesCache completedDeliveriesCache;
        private readonly ActionCache actionCache;
        private readonly DeviceConfig deviceConfig;
        private readonly INavigationProvider navigationProvider;
        private readonly INetworkStatusMonitor networkStatusMonitor;
        private readonly IPreferencesManager preferencesManager;
        /// <summary>
        /// Captured once from the current culture at construction, so every total shown by
        /// UpdateSummaryGrid uses the same separators even if the culture changes later.
        /// </summary>
        private readonly NumberFormatInfo numberFormatInfo;
        private readonly TruckInventoryCache truckInventoryCache;
        private readonly TruckLoadInventoryDeliveredLineItemProcessor deliveredAssetEntryProcessor;
        private readonly TruckLoadInventoryLineItemProcessor inventoryLineItemProcessor;
        private readonly TruckRepository truckRepository;
        private readonly TrucksService trucksService;
        /// <summary>
        /// Standard .NET numeric format built from the configured hard-good precision; for example
        /// a precision of 2 gives "N2", which renders 1234.5 as 1,234.50 under en-US.
        /// </summary>
        private readonly string formatString;

        /// <summary>
        /// Resolves every collaborator from the IoC container up front; the device config is read
        /// through its manager's Current value at this moment, so later config changes are not seen
        /// by this instance.
        /// </summary>
        public TruckLoadInventorySummaryController(ITruckLoadInventorySummaryAdapter adapter)
            : base(adapter)
        {
            completedDeliveriesCache = IoC.Resolve<CompletedDeliveriesCache>();
            actionCache = IoC.Resolve<ActionCache>();
            deliveredAssetEntryProcessor = IoC.Resolve<TruckLoadInventoryDeliveredLineItemProcessor>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            inventoryLineItemProcessor = IoC.Resolve<TruckLoadInventoryLineItemProcessor>();
            navigationProvider = IoC.Resolve<INavigationProvider>();
            networkStatusMonitor = IoC.Resolve<INetworkStatusMonitor>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            truckInventoryCache = IoC.Resolve<TruckInventoryCache>();
            truckRepository = IoC.Resolve<TruckRepository>();
            trucksService = IoC.Resolve<TrucksService>();
            numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;
            formatString = "N" + deviceConfig.MaxHardGoodQuantityPrecision;
        }

        /// <summary>
        /// Null-conditional reads make this return null when there is no preferences manager,
        /// session or location, which InitializeAsync checks before doing any work.
        /// </summary>
        private Mobile.Models.Location InventoryLocation
        {
            get
            {
                return preferencesManager?.AuthenticationSession?.InventoryLocation;
            }
        }

        /// <summary>
        /// Dereferences InventoryLocation directly, so callers rely on the location being present;
        /// InitializeAsync returns early when it is not, before any path that reads this.
        /// </summary>
        private int InventoryLocationId
        {
            get
            {
                return InventoryLocation.TId;
            }
        }

        /// <summary>
        /// Order matters here: the callbacks are wired and CanContinue is cleared before the load
        /// runs, and the grid is updated only after Action.LineItems has been assigned from
        /// LoadOrderItemsAsync.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            /*
                This scenario SHOULD never happen since this view should never
                show up unless we have an inventory location.
            */
            if (InventoryLocation == null)
            {
                // Leaving here skips wiring the adapter callbacks and loading line items, so the
                // screen stays empty with no handlers set.
                return;
            }

            // Setting the Location ID of the Action is used to Load Stock on any destination that requires it
            Action.SetActionData<int?>(ActionDataType.OriginLocationId, InventoryLocationId);

            Adapter.TruckLoadInventorySummaryGridComponentAdapter.LineItemSelected = OnLineItemSelected;
            Adapter.AddToInventoryAsync = AddToInventoryAsync;
            Adapter.CanContinue = false;
            Adapter.NextLabel = string.Empty;
            Action.LineItems = await LoadOrderItemsAsync();
            UpdateSummaryGrid();

            // The summary component and toolbar stay hidden when the load produced no items, which
            // also covers the error paths that return an empty list.
            if (Action.LineItems != null && Action.LineItems.Any())
            {
                Adapter.ShowSummaryComponentAndToolbar = true;
            }
        }

        /// <summary>
        /// Opens the manifest publishing view as a modal; ValidateLineItems hands this method to
        /// the adapter only when a manifest template is configured and no product has a negative
        /// total.
        /// </summary>
        private async Task PrintInventory()
        {
            await navigationProvider.ShowModalAsync(
                Adapter,
                MobileViews.PublishTruckManifest,
                null,
                null,
                false);
        }

        /// <summary>
        /// NextLabel is cleared again after the base refresh, as InitializeAsync does, so the label
        /// stays blank.
        /// </summary>
        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();

            Adapter.NextLabel = string.Empty;
        }

        /// <summary>
        /// Produces the line items for the screen: it finds the truck for the inventory location,
        /// fetches loads when online, then processes them and merges recent deliveries under one
        /// progress indicator, and returns an empty list on any failure.
        /// </summary>
        private async Task<List<TruckLoadInventoryLineItem>> LoadOrderItemsAsync()
        {
            var emptyList = new List<TruckLoadInventoryLineItem>();
            // Starts as invalid so that, when the device is offline and no request is made,
            // ProcessApiResult takes its cache fallback branch.
            var result = new ApiResponse<List<LatestTruckLoadRecordResult>>()
            {
                IsInvalid = true
            };

            var truck = truckRepository.GetTruck(InventoryLocationId);

            if (truck == null)
            {
                // Without a truck for this location there is nothing to fetch, so the user sees a
                // configuration error and the screen gets no items.
                await Adapter.ShowErrorMessageAsync(
                    LocalizableStrings.TruckInventoryDeliverFromConfigErrorMessage,
                    LocalizableStrings.TruckInventoryDeliverFromConfigErrorTitle);

                return emptyList;
            }

            Adapter.TruckName = truck.Name;

            if (networkStatusMonitor.IsOnline)
            {
                await Adapter.ShowProgressIndicatorFor(
                    async () =>
                    {
                        result = await trucksService.GetLatestTruckLoadsSinceUnload(truck.TId);
                    },
                    null,
                    null,
                    LocalizableStrings.FetchingLoadTruckRecordsTitle,
                    LocalizableStrings.FetchingLoadTruckRecordsMessage);
            }

            List<TruckLoadInventoryLineItem> lineItems = null;
            // The location id, server base URL and user id are read here on the calling thread and
            // passed into the background work instead of being read inside it.
            var inventoryLocationId = InventoryLocationId;
            var baseUrl = ServerConfig.BaseUrl;
            var userId = preferencesManager.AuthenticationSession.UserId;

            await Adapter.ShowProgressIndicatorFor(async () =>
            {
                var (processedLineItems, lastEligibleLoadedAt) = await ProcessApiResult(result, inventoryLocationId, baseUrl);
                lineItems = processedLineItems;

                await ProcessRecentDeliveriesAsync(processedLineItems, lastEligibleLoadedAt, inventoryLocationId, baseUrl, userId);
            },
            null,
            null,
            LocalizableStrings.ProcessingTruckInventoryTitle,
            LocalizableStrings.ProcessingTruckInventoryMessage);

            // A null or empty result sets the no-items warning and returns before validation, so
            // the print and negative-quantity checks are not run.
            if (lineItems == null || lineItems.None())
            {
                Adapter.WarningMessage = LocalizableStrings.NoTruckLoadItems;
                return emptyList;
            }

            ValidateLineItems(lineItems);

            return lineItems;
        }

        /// <summary>
        /// Returns the line items together with the cut-off date used to pick deliveries; that date
        /// comes from the cache branch or the fresh server branch, whichever applies.
        /// </summary>
        private async Task<(List<TruckLoadInventoryLineItem> LineItems, DateTime? LastEligibleLoadedAt)> ProcessApiResult(
            ApiResponse<List<LatestTruckLoadRecordResult>> result,
            int inventoryLocationId,
            string baseUrl)
        {
            // Run the blocking call for the cache on a background thread.
            var truckInventoryCacheEntry = await Task.Run(() => GetTruckInventoryCacheEntry(inventoryLocationId, baseUrl));

            List<TruckLoadInventoryLineItem> lineItems;
            DateTime? lastEligibleLoadedAt;

            if (result.IsInvalid)
            {
                // On a failed or skipped fetch the cached entry, if still present after stale
                // entries are removed, becomes the source of truth.
                lineItems = truckInventoryCacheEntry?.Value;

                if (lineItems == null)
                {
                    await Adapter.ShowErrorMessageAsync(
                        LocalizableStrings.TruckInventoryFetchLoadsErrorMessage,
                        LocalizableStrings.TruckInventoryFetchLoadsErrorTitle);

                    // With neither server data nor cache the list is empty, so
                    // ProcessRecentDeliveriesAsync will return without looking at deliveries.
                    return (new List<TruckLoadInventoryLineItem>(), DateTime.UtcNow);
                }

                // The cache branch uses the most recent LoadedAt; for loads at 08:00 and 10:00 the
                // cut-off is 10:00, so only deliveries effective after 10:00 are considered.
                lastEligibleLoadedAt = lineItems?.Max(li => li.LoadedAt);

                await Adapter.ShowErrorMessageAsync(
                    LocalizableStrings.UnableToFetchTruckInventoryUsingCacheMessage,
                    null);
            }
            else
            {
                // Fresh server records are converted into loads with inventory and then aggregated
                // into line items by the processor.
                var processedResult = TruckLoadWithInventory.FromLatestTruckLoadRecordQueryResults(result.Data);

                lineItems = inventoryLineItemProcessor.AggregateLoadLineItems(processedResult);
                var cachedLineItems = truckInventoryCacheEntry?.Value;

                // Merge amended items from the cache, if they don't already exist in the new result
                if (cachedLineItems != null)
                {
                    // Cached amended items survive a refresh from the server; Contains relies on
                    // the line item type's equality to skip items the server result already holds.
                    var amendedItemsToMerge = cachedLineItems.Where(ci => ci.AmendedLineItem && !lineItems.Contains(ci));

                    foreach (var amendedItem in amendedItemsToMerge)
                    {
                        lineItems.Add(amendedItem);
                    }
                }

                // The merged fresh result replaces the cache before deliveries are merged in;
                // ProcessRecentDeliveriesAsync caches again if deliveries are found.
                CacheResults(lineItems);

                // The fresh branch uses the earliest LoadedAt; for loads at 08:00 and 10:00 the
                // cut-off is 08:00, so deliveries after 08:00 are considered.
                lastEligibleLoadedAt = lineItems?.Min(li => li.LoadedAt);
            }

            return (lineItems, lastEligibleLoadedAt);
        }

        private async Task ProcessRecentDeliveriesAsync(List<TruckLoadInventoryLineItem> lineItems, DateTime? lastEligibleLoadedAt, int inventoryLocationId, string baseUrl, int userId)
        {
            // No cut-off date or no items means there is nothing to reconcile deliveries against.
            if (!lastEligibleLoadedAt.HasValue || lineItems == null || lineItems.None())
            {
                return;
            }

            // Fetch and filter recent deliveries in the background to avoid UI hangs during
            // aggregation of large actions.
            var eligibleDeliveryActions = await Task.Run(() =>
                GetEligibleDeliveryActions(lastEligibleLoadedAt.Value, inventoryLocationId, baseUrl, userId));

            if (eligibleDeliveryActions?.Count > 0)
            {
                // Each merge call receives the list returned by the previous one, so deliveries
                // are applied one after another in the order they were returned.
                foreach (var delivery in eligibleDeliveryActions)
                {
                    lineItems = deliveredAssetEntryProcessor.MergeCompletedDeliveryWithLoadItems(delivery, lineItems);
                }

                if (eligibleDeliveryActions.Any())
                {
                    CacheResults(lineItems);
                }
            }
        }

        /// <summary>
        /// Sets the warning text and the print callback from the items; an empty or null list
        /// leaves both exactly as they were.
        /// </summary>
        private void ValidateLineItems(List<TruckLoadInventoryLineItem> lineItems)
        {
            if (lineItems == null || !lineItems.Any())
            {
                return;
            }

            // Quantities are summed per product code across all line items; a product loaded as 5
            // with a delivery of 7 sums to -2 and triggers the warning.
            var groupings = lineItems.GroupBy(li => li.ProductCodeId);
            var productCodeWithNegativeQuantity = groupings.Any(group => group.Sum(li => li.QuantityOnTruck) < 0);

            if (productCodeWithNegativeQuantity)
            {
                // On Android printing is also withdrawn by clearing the callback, while other
                // platforms keep whatever print callback was already set.
                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    Adapter.WarningMessage = LocalizableStrings.LoadedQuantityLessThanZeroNoPrint;
                    Adapter.PrintInventory = null;
                }
                else
                {
                    Adapter.WarningMessage = LocalizableStrings.LoadedQuantityLessThanZero;
                }

                // Returning here skips clearing the warning and enabling print, so a negative
                // total never turns printing on.
                return;
            }

            Adapter.WarningMessage = null;

            // Printing is offered when either an HTML or a thermal manifest template is
            // configured; when neither is, the callback is left unchanged rather than cleared.
            if (deviceConfig.HtmlTruckManifestTemplate.HasValue() || deviceConfig.ThermalTruckManifestTemplate.HasValue())
            {
                Adapter.PrintInventory = PrintInventory;
            }
        }

        /// <summary>
        /// Saves when the secondary workflow reports an added entry or when any line item still
        /// carries the new-item flag, then re-runs validation on the updated list.
        /// </summary>
        private async Task AddToInventoryAsync()
        {
            var entryAdded =
                await navigationProvider.StartSecondaryWorkflow<bool>(
                    Adapter,
                    SecondaryWorkflowType.AmendInventoryAddLineItem);

            var workOrderAdded = Action.LineItems.Any(li => li.IsNewLineItemFromSecondaryWorkflow);

            if (entryAdded || workOrderAdded)
            {
                await CacheAndAttemptSave(Action.LineItems);
                ValidateLineItems(Action.LineItems);
            }
        }

        private async Task OnLineItemSelected(TruckLoadInventoryLineItem item)
        {
            // Marks the items matching the chosen product code and hard-good kind as selected
            // before the details modal opens, so the modal works on that group.
            Action.SetLineItemsAsSelected(item.ProductCodeId, item.IsHardGood);
            await navigationProvider.ShowModalAsync(
                Adapter,
                MobileViews.TruckLoadInventoryDetails,
                null,
                null,
                false);

            // The details modal may add items through a secondary workflow; those carry the
            // new-item flag, which triggers a save after the modal closes.
            var anyNewLineItemOrders = Action.LineItems
                .Any(li => li.IsNewLineItemFromSecondaryWorkflow);

            if (anyNewLineItemOrders)
            {
                await CacheAndAttemptSave(Action.LineItems);
                ValidateLineItems(Action.LineItems);
            }
        }

        /// <summary>
        /// Builds a separate amend action from the current amend fields, resets the new-item and
        /// unsaved flags, caches the list, stores the amend action and then refreshes the grid, all
        /// under a saving indicator.
        /// </summary>
        private async Task CacheAndAttemptSave(List<TruckLoadInventoryLineItem> lineItems)
        {
            await Adapter.ShowProgressIndicatorFor(
                async () =>
                {
                    // Prepare action coming from the Amend Inventory State and persist it

                    // Replicate action state from current TruckLoadInventoryAction state
                    var amendTruckLoadInventoryAction = new AmendTruckLoadInventoryAction(new ActionState
                    {
                        // Hard-coded MobileAction to enable creation of AmendTruckLoadInventoryActionState
                        MobileAction = MobileAction.AmendTruckLoadInventoryAction
                    })
                    {
                        // UnsavedAmendItems is copied into a new list here, before the flag reset
                        // below runs.
                        AmendStartDate = Action.AmendStartDate,
                        AmendEndDate = Action.AmendEndDate,
                        AmendReason = Action.AmendReason,
                        UnsavedAmendItems = Action.UnsavedAmendItems.ToList(),
                    };

                    // Clearing the New Line Item flags because we are saving them
                    Action.LineItems.ForEach(li =>
                    {
                        li.IsNewLineItemFromSecondaryWorkflow = false;
                        li.IsUnsavedAmendItem = false;
                    });

                    // Setting the last truck load inventory results in cache IF option is available in DeviceConfig.
                    CacheResults(lineItems);

                    // Setting the Location ID of the Action is used to Load Stock on any destination that requires it
                    amendTruckLoadInventoryAction.SetActionData<int?>(ActionDataType.OriginLocationId, InventoryLocationId);

                    // Store the action and attempt to sync
                    await amendTruckLoadInventoryAction.Store(
                        preferencesManager.AuthenticationSession,
                        ServerConfig);

                    // Update Grid on View so results are shown
                    UpdateSummaryGrid();
                },
                null,
                null,
                null,
                LocalizableStrings.SavingAmendRecord);
        }

        /// <summary>
        /// Caching is switched off when the configured hours are below one; otherwise every
        /// existing entry is removed and a single entry for this location and server is written,
        /// expiring that many hours from now in UTC, for example 4 hours ahead for a setting of 4.
        /// </summary>
        private void CacheResults(List<TruckLoadInventoryLineItem> lineItems)
        {
            if (deviceConfig.HoursToStoreTruckInventoryResults >= 1)
            {
                truckInventoryCache.RemoveAllActions();

                truckInventoryCache.Add(new TruckInventoryCacheEntry(
                    InventoryLocationId,
                    ServerConfig.BaseUrl,
                    DateTime.UtcNow.AddHours(deviceConfig.HoursToStoreTruckInventoryResults),
                    lineItems != null ? lineItems.ToList() : null));
            }
        }

        /// <summary>
        /// Reads the cached entry for this location and server after dropping stale entries;
        /// ProcessApiResult calls it through Task.Run because it blocks.
        /// </summary>
        private TruckInventoryCacheEntry GetTruckInventoryCacheEntry(int inventoryLocationId, string baseUrl)
        {
            return truckInventoryCache.GetByTruckIdAfterRemovingStale(inventoryLocationId, baseUrl);
        }

        /// <summary>
        /// Gathers deliveries effective after the cut-off from two sources, the user's cached
        /// hard-goods delivery actions and the location's completed deliveries cache, and returns
        /// their union without duplicates.
        /// </summary>
        private List<IDeliverySummary> GetEligibleDeliveryActions(DateTime lastEligibleLoadedAt, int inventoryLocationId, string baseUrl, int userId)
        {
            // Get completed deliveries since last truck load went to the Truck
            // NOTE: Removing the deliveries with Effective dates of before the last load on truck
            // because we do not need to then filter deliveries, they all should not be effectively
            // added to this list
            var completedDeliveries = actionCache
                .GetByUser(userId, baseUrl)
                .Where(a => a.MobileAction.TId == MobileActionId.DeliverHardGoodsAction)
                .Select(a => ActionFactory.Create(a))
                .Where(a => a.Effective > lastEligibleLoadedAt)
                .Select(d => CompletedDelivery.CreateFrom(deviceConfig, d as DeliveryAction, inventoryLocationId))
                .ToList();

            // The cache entries are grouped on seven delivery fields and the first of each group
            // is kept in the cache's order, so identical cached deliveries count once before the
            // date filter.
            var unflushedDeliveryActions = new List<IDeliverySummary>(
                completedDeliveriesCache
                    .GetByLocationIdAfterRemovingStale(inventoryLocationId, baseUrl)
                    .OfType<IDeliverySummary>()
                    // For each control string, take the latest delivery
                    .GroupBy(delivery => new
                    {
                        delivery.ControlStr,
                        delivery.PurchaseOrder,
                        delivery.Effective,
                        delivery.ShipCountString,
                        delivery.ReturnCountString,
                        delivery.IsPricingRequired,
                        delivery.CanShip
                    })

                    // Extract the delivery objects from the enumerable grouping so we can work with them easily again
                    .Select(group => group.First())
                    .ToList()
                    .Where(d => d.Effective > lastEligibleLoadedAt));

            foreach (var delivery in completedDeliveries)
            {
                // A completed delivery from the action cache is added only when no kept delivery
                // matches it on the same seven fields used for grouping, so a delivery present in
                // both sources appears once.
                var alreadyExists = unflushedDeliveryActions.FirstOrDefault(d =>
                    d.ControlStr == delivery.ControlStr &&
                    d.PurchaseOrder == delivery.PurchaseOrder &&
                    d.Effective == delivery.Effective &&
                    d.ShipCountString == delivery.ShipCountString &&
                    d.ReturnCountString == delivery.ReturnCountString &&
                    d.IsPricingRequired == delivery.IsPricingRequired &&
                    d.CanShip == delivery.CanShip) != null;

                if (!alreadyExists)
                {
                    unflushedDeliveryActions.Add(delivery);
                }
            }

            return unflushedDeliveryActions;
        }

        /// <summary>
        /// When there are no summary items every total shows zero in the configured format and the
        /// grid's line items are not replaced.
        /// </summary>
        private void UpdateSummaryGrid()
        {
            if (Action.SummaryItems == null)
            {
                Adapter.TruckLoadInventorySummaryGridComponentAdapter.TotalTagged = 0.ToString(formatString, numberFormatInfo);
                Adapter.TruckLoadInventorySummaryGridComponentAdapter.TotalHardGoods = 0.ToString(formatString, numberFormatInfo);
                Adapter.TruckLoadInventorySummaryGridComponentAdapter.TotalNotScanned = 0.ToString(formatString, numberFormatInfo);
                Adapter.TruckLoadInventorySummaryGridComponentAdapter.GrandTotal = 0.ToString(formatString, numberFormatInfo);
                return;
            }

            Adapter.TruckLoadInventorySummaryGridComponentAdapter.LineItems = Action.SummaryItems;
            // Each total sums QuantityOnTruck over Action.LineItems filtered by one flag, while
            // the grand total sums every line item regardless of flags.
            Adapter.TruckLoadInventorySummaryGridComponentAdapter.TotalTagged =
                Action.LineItems.Where(li => li.IsTagged).Sum(li => li.QuantityOnTruck).ToString(formatString, numberFormatInfo);
            Adapter.TruckLoadInventorySummaryGridComponentAdapter.TotalHardGoods =
                Action.LineItems.Where(li => li.IsHardGood).Sum(li => li.QuantityOnTruck).ToString(formatString, numberFormatInfo);
            Adapter.TruckLoadInventorySummaryGridComponentAdapter.TotalNotScanned =
                Action.LineItems.Where(li => li.IsNotScanned).Sum(li => li.QuantityOnTruck).ToString(formatString, numberFormatInfo);
            Adapter.TruckLoadInventorySummaryGridComponentAdapter.GrandTotal =
                Action.LineItems.Sum(li => li.QuantityOnTruck).ToString(formatString, numberFormatInfo);
        }
    }
}
