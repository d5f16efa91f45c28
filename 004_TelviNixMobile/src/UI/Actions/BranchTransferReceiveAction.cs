/*
 * Handles receiving a branch transfer at the signed-in user's default location. It looks up trips
 * and incoming orders, turns server results into local Order objects, and compares shipped
 * quantities with what was scanned or counted. It then saves a receive record. GetOrder and
 * GetOrdersForTripNumber both build orders through ConvertToOrder. GetOrderItems reads the current
 * Order, so an order must be chosen first. SaveAsync and the trip-number lookup read
 * DefaultLocationTId with `!.Value`, which throws InvalidOperationException when no default
 * location is set.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Actions
{
    public class BranchTransferReceiveAction : BaseBranchTransferAction
    {
        /// <summary>
        /// Services are taken from the IoC container in the constructor rather than injected, so
        /// only the four base-class arguments come from the caller.
        /// </summary>
        readonly OrdersService ordersService;
        readonly LocationsService locationsService;
        readonly IPreferencesManager preferencesManager;

        public BranchTransferReceiveAction(MobileAction action,
            ActionConfig config,
            ActionState state,
            IGeolocationService geolocationService)
            : base(action,
            config,
            state,
            geolocationService)
        {
            ordersService = IoC.Resolve<OrdersService>();
            locationsService = IoC.Resolve<LocationsService>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            // Starts the lot-number quantity data as an empty list unless the helper finds it
            // already set; the line-item building below reads lot quantities through
            // GetLotNumberQuantities.
            InitializeIfNotSet(ActionDataType.LotNumberQuantities, new List<ActionLotQuantities>());
        }

        public override bool CanNavigateTo(WorkflowStep step)
        {
            if (ViewOrReferenceViewIs(step, MobileViews.BranchTransferItemsNotMatching))
            {
                // With no Order loaded, `null == false` is false, so the mismatch view opens only
                // for a loaded order that is explicitly not auto-accepted.
                return Order?.ShouldTransferBeAutomaticallyAccepted == false && base.CanNavigateTo(step);
            }

            return base.CanNavigateTo(step);
        }

        public override async Task SaveAsync(ServerConfiguration serverConfig)
        {
            var locationId = preferencesManager.AuthenticationSession.DefaultLocationTId!.Value;
            // The receive record is tied to the user's default location, not to the order's
            // destination.
            await ordersService.CreateBranchTransferReceiveRecord(this, locationId);
        }

        Task<ApiResponse<RestApi.Interface.Models.TripBranchTransferOrdersToReceive>> GetOrders(int locationId, string tripNumber)
        {
            return ordersService.GetBranchTransferReceiveOrders(locationId, tripNumber);
        }

        public override async Task<List<Order>> GetOrdersForTripNumber(IActionAdapter adapter, string tripNumber)
        {
            return await adapter.ShowProgressIndicatorFor(async () =>
            {
                var response = await GetOrders(preferencesManager.AuthenticationSession.DefaultLocationTId!.Value, tripNumber);

                // On failure a toast is shown and null is returned, not an empty list.
                if (response.IsInvalid)
                {
                    adapter.ShowToast(LocalizableStrings.UnableToRetrieveOrders);
                    return null;
                }

                // ConvertToOrder maps null rows to null, so the returned list can hold null
                // entries.
                return response.Data.Rows.Select(ConvertToOrder).ToList();
            }, message: LocalizableStrings.RetreiveBranchTransferOrdersProgressIndicatorMessage);
        }

        Order ConvertToOrder(RestApi.Interface.Models.BranchTransferOrderToReceiveResult result)
        {
            if (result == null)
            {
                return null;
            }

            // ShipQuantity adds hard-good quantities to the asset quantity, e.g. 10 assets plus
            // hard goods of 3 and 2 gives 15; only a null HardGoods collection falls back to 0
            // through `??`.
            var order = new OrderWithLineItems
            {
                Id = result.TId,
                OrderNumber = result.OrderNumber,
                HolderName = result.OriginLocation?.Name,
                HolderStr = result.OriginLocation?.MId,
                ShipQuantity = (decimal)result.OrderAssetQuantity + (result.HardGoods?.Sum(hg => (decimal?)hg.OrderQuantity) ?? 0),
                DocumentType = DocumentTypes.BranchTransfer,
                TripNumber = result.TripNumber,
                IsBranchTransfer = true,
                IsBranchTransferReceive = true,
                ShouldTransferBeAutomaticallyAccepted = result.ShouldTransferBeAutomaticallyAccepted,
                LineItems = ConvertLineItems(result.LineItems, result.HardGoods)
            };

            return order;
        }

        public override Task<ApiResponse<IEnumerable<Trip>>> GetTrips(int locationId)
        {
            // Trips are fetched for the given location, which the caller supplies.
            return locationsService.GetTripsForBranchTransferReceive(locationId);
        }

        public override string LocationLabel => LocalizableStrings.LabelReceivedBy;

        public override async Task<List<LoadLineItem>> GetOrderItems(IActionAdapter adapter)
        {
            return await adapter.ShowProgressIndicatorFor(async () =>
            {
                // Order must already be set here, since its OrderNumber is read directly.
                var response = await ordersService.GetBranchTransferToReceiveOrderDetails(Order.OrderNumber);

                if (response.IsInvalid)
                {
                    adapter.ShowToast(LocalizableStrings.UnableToRetrieveOrderDetails);
                    return null;
                }

                return GetLineItemsFromEnteredAssets(response.Data);
            });
        }

        public override async Task<Order> GetOrder(IActionAdapter adapter, string orderNumber)
        {
            return await adapter.ShowProgressIndicatorFor(async () =>
            {
                var response = await ordersService.GetBranchTransferOrderToReceive(orderNumber);

                // An order without a destination location counts as not found, and unlike the
                // other fetches no toast is shown.
                if (response.IsInvalid || response.Data?.DestinationLocation == null)
                {
                    return null;
                }

                return ConvertToOrder(response.Data);
            }, message: LocalizableStrings.RetreiveOrderProgressIndicatorMessage);
        }

        /// <summary>
        /// Starts from the server's ordered quantities, then merges the locally entered assets,
        /// counted items and hard goods into them. Any product that was not on the order gets its
        /// own new line item, so extras still appear in the comparison.
        /// </summary>
        List<LoadLineItem> GetLineItemsFromEnteredAssets(RestApi.Interface.Models.BranchTransferOrderDetails orderDetails)
        {
            var lineItems = orderDetails.OrderedAssets.Select(oa => new LoadLineItem
            {
                ProductCode = GetProductCode(oa.ProductCodeTId, oa.ProductCodeName),
                OrderedAssetQuantity = oa.ShipQuantity
            }).ToList();

            var hgLineItems = orderDetails.OrderedHardGoods.Select(hg => new LoadLineItem
            {
                HardGoodProductCode = GetHardGoodProductCode(hg.ProductCodeTId, hg.ProductCodeName),
                OrderedHardGoodQuantity = hg.ShipQuantity
            }).ToList();


            foreach (var asset in Assets)
            {
                var lineItem = lineItems.FirstOrDefault(li => li.IsAssetLineItem && li.ProductCode.Id == asset.ProductCode?.Id);

                if (lineItem == null)
                {
                    lineItem = new LoadLineItem { ProductCode = asset.ProductCode };
                    lineItems.Add(lineItem);
                }

                // Each serialized asset counts as one unit, so three scans of one product code
                // give SerializedAssetQuantity 3.
                lineItem.SerializedAssetQuantity++;
            }

            foreach (var nsAsset in NotScannedAssets)
            {
                var lineItem = lineItems.FirstOrDefault(li => li.IsAssetLineItem && li.ProductCode.Id == nsAsset.ProductCode?.Id);

                if (lineItem == null)
                {
                    lineItem = new LoadLineItem { ProductCode = nsAsset.ProductCode };
                    lineItems.Add(lineItem);
                }

                // The lot lookup depends only on the product code, so reassigning it on each
                // matching entry leaves the same value.
                lineItem.AssetLotNumbers = this.GetLotNumberQuantities(lineItem.ProductCode)?.LotAssetQuantities;
                lineItem.NonSerializedAssetQuantity += nsAsset.Quantity;
            }

            foreach (var hardGood in HardGoods)
            {
                // Hard goods are matched only against hard-good lines, by HardGoodProductCodeId.
                var lineItem = hgLineItems.FirstOrDefault(li => li.IsHardGoodsLineItem && li.HardGoodProductCode.Id == hardGood.HardGoodProductCodeId);

                if (lineItem == null)
                {
                    lineItem = new LoadLineItem { HardGoodProductCode = hardGood.HardGoodProductCode };
                    hgLineItems.Add(lineItem);
                }

                lineItem.AssetLotNumbers = this.GetLotNumberQuantities(hardGood.HardGoodProductCode)?.LotAssetQuantities;
                lineItem.NonSerializedHardGoodQuantity += hardGood.Quantity;
            }

            // Booleans sort false first, so lines that are not yet completed come first. Within
            // those, lines where the ordered quantity does not exceed the actual come before those
            // where it does, and ties are sorted by DisplayName.
            return lineItems.Concat(hgLineItems).OrderBy(li => li.Completed).ThenBy(li => li.OrderedExceedsActual).ThenBy(li => li.DisplayName).ToList();
        }
    }
}
