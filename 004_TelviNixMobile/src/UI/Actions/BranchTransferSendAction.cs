/*
 * Handles the send side of a branch transfer. It loads trips for a location, lists the orders on a
 * trip for the session's default location, fetches one order, and rebuilds that order's load line
 * items before the orders service saves a send record. Every server call runs inside the adapter's
 * progress indicator. An invalid response returns null: the order list and line item lookups also
 * show a toast, but the single-order lookup does not. ConvertToOrder maps API results to orders,
 * and GetLineItems combines ordered quantities with assets and hard goods already scanned or added
 * in batches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Actions
{
	public class BranchTransferSendAction : BaseBranchTransferAction, IHasLastKnownItemCount
	{
		private readonly OrdersService ordersService;
		private readonly LocationsService locationsService;
		private readonly IPreferencesManager preferencesManager;

		public BranchTransferSendAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) : base(action, config, state, geolocationService)
		{
			ordersService = IoC.Resolve<OrdersService>();
			locationsService = IoC.Resolve<LocationsService>();
			preferencesManager = IoC.Resolve<IPreferencesManager>();
		}

		public override async Task SaveAsync(ServerConfiguration serverConfig)
		{
			await ordersService.CreateBranchTransferSendRecord(this);
		}

		private Task<Core.Responses.ApiResponse<RestApi.Interface.Models.TripBranchTransferOrdersToSend>> GetOrders(int locationId, string tripNumber)
		{
			return ordersService.GetBranchTransferSendOrders(locationId, tripNumber);
		}

		public override async Task<List<Order>> GetOrdersForTripNumber(IActionAdapter adapter, string tripNumber)
		{
			return await adapter.ShowProgressIndicatorFor(async () =>
			{
				// The trip's orders always come from the session's default location, not from a
				// location the caller passes in.
				var linkedOrdersResponse = await GetOrders(preferencesManager.AuthenticationSession.DefaultLocationTId.Value, tripNumber);
				if (linkedOrdersResponse.IsInvalid)
				{
					adapter.ShowToast(LocalizableStrings.UnableToRetrieveOrders);
					return null;
				}

				// ConvertToOrder returns null for a null row, so the list can hold null entries.
				return linkedOrdersResponse.Data.Rows.Select(ConvertToOrder).ToList();
			}, message: LocalizableStrings.RetreiveBranchTransferOrdersProgressIndicatorMessage);
		}

		/// <summary>
		/// ShipQuantity adds asset and hard good quantities. For example, 5 ordered assets plus
		/// hard goods of 2 and 3 gives 10. A missing HardGoods list counts as 0, and a missing
		/// destination leaves the holder fields null.
		/// </summary>
		private Order ConvertToOrder(RestApi.Interface.Models.BranchTransferOrderToSendResult result)
		{
			if (result == null)
			{
				return null;
			}

			return new OrderWithLineItems
			{
				Id = result.TId,
				OrderNumber = result.OrderNumber,
				HolderName = result.DestinationLocation?.Name,
				HolderStr = result.DestinationLocation?.MId,
				ShipQuantity = result.OrderAssetQuantity + (result.HardGoods?.Sum(hg => hg.OrderQuantity) ?? 0),
				DocumentType = DocumentTypes.BranchTransfer,
				TripNumber = result.TripNumber,
				IsBranchTransfer = true,
				IsBranchTransferReceive = false,
				LineItems = ConvertLineItems(result.LineItems, result.HardGoods)
			};
		}

		public override Task<Core.Responses.ApiResponse<IEnumerable<Trip>>> GetTrips(int locationId)
		{
			return locationsService.GetTripsForBranchTransferSend(locationId);
		}

		public override string LocationLabel => LocalizableStrings.LabelDeliverFrom;

		public override async Task<List<LoadLineItem>> GetOrderItems(IActionAdapter adapter)
		{
			return await adapter.ShowProgressIndicatorFor(async () =>
			{
				// Relies on the Order property inherited from the base action, so an order must be
				// selected before this is called.
				var orderDetails = await ordersService.GetBranchTransferToSendOrderDetails(Order.OrderNumber);
				if (orderDetails.IsInvalid)
				{
					adapter.ShowToast(LocalizableStrings.UnableToRetrieveOrderDetails);
					return null;
				}

				return GetLineItems(orderDetails);
			});
		}

		public override async Task<Order> GetOrder(IActionAdapter adapter, string orderNumber)
		{
			return await adapter.ShowProgressIndicatorFor(async () =>
			{
				var response = await ordersService.GetBranchTransferOrderToSend(orderNumber);
				// An order with no destination location is treated as not found. No toast is shown
				// here, so the caller has to report the failure.
				if (response.IsInvalid || response.Data?.DestinationLocation == null)
				{
					return null;
				}

				return ConvertToOrder(response.Data);
			}, message: LocalizableStrings.RetreiveOrderProgressIndicatorMessage);
		}

		/// <summary>
		/// Starts from one line item per ordered asset or hard good, then assigns what has actually
		/// been loaded to those lines. Unordered products get new lines, and any overflow beyond
		/// the ordered amounts lands on the first matching line.
		/// </summary>
		private List<LoadLineItem> GetLineItems(Core.Responses.ApiResponse<RestApi.Interface.Models.BranchTransferOrderDetails> orderDetails)
		{
			// Add line items for ordered assets.
			var orderedAssetLineItems = orderDetails.Data.OrderedAssets.Select(oa => new LoadLineItem
			{
				ProductCode = GetProductCode(oa.ProductCodeTId, oa.ProductCodeName),
				OrderedAssetQuantity = oa.ShipQuantity
			}).ToList();

			// Add line items for ordered hard goods.
			var orderedHardGoodLineItems = orderDetails.Data.OrderedHardGoods.Select(hg => new LoadLineItem
			{
				HardGoodProductCode = GetHardGoodProductCode(hg.ProductCodeTId, hg.ProductCodeName),
				OrderedHardGoodQuantity = hg.ShipQuantity
			}).ToList();

			// Convert individually scanned assets to line items.
			foreach (var asset in orderDetails.Data.Assets)
			{
				// A scanned asset whose product was not ordered gets its own line. Adding it to
				// both lists means later assets of the same product find it.
				var existingLineItems = orderedAssetLineItems.Where(li => li.IsAssetLineItem && li.ProductCode.Id == asset.ProductCodeTId).ToList();
				if (existingLineItems.None())
				{
					var lineItem = new LoadLineItem { ProductCode = GetProductCode(asset.ProductCodeTId, asset.ProductCodeName) };
					orderedAssetLineItems.Add(lineItem);
					existingLineItems.Add(lineItem);
				}

				// Each scanned asset fills the first incomplete line for its product. Once every
				// line for that product is complete, it goes on the first line anyway, which can
				// push that line past its ordered amount.
				var loadLineItem = existingLineItems.FirstOrDefault(li => li.Incomplete) ?? existingLineItems.First();
				loadLineItem.SerializedAssetQuantity += 1;
				loadLineItem.Assets.Add(new AssetEntry
				{
					ProductCode = loadLineItem.ProductCode,
					Tag = new Tag { Value = asset.Tag, EntryMethod = EntryMethod.Scanned }
				});
			}

			// Convert non-scanned (i.e. batch added) assets to line items.
			foreach (var nsAsset in orderDetails.Data.NotScannedAssets)
			{
				var existingLineItems = orderedAssetLineItems.Where(li => li.IsAssetLineItem && li.ProductCode.Id == nsAsset.ProductCodeTId).ToList();
				if (existingLineItems.None())
				{
					var lineItem = new LoadLineItem { ProductCode = GetProductCode(nsAsset.ProductCodeTId, nsAsset.ProductCodeName) };
					orderedAssetLineItems.Add(lineItem);
					existingLineItems.Add(lineItem);
				}

				// Apply the quantity being added to each line item until there's no more.
				var remainingQuantity = nsAsset.Quantity;
				foreach (var loadLineItem in existingLineItems)
				{
					// Caps each line at its remaining ordered room, with quantities cast to int.
					// For example, with ordered 10, actual 4 and remaining 8, the sum 12 exceeds
					// 10, so 6 is applied and 2 carries over. The loop does not stop at zero, so
					// later lines get 0.
					var quantityToApply = (remainingQuantity + (int)loadLineItem.ActualQuantity) > (int)loadLineItem.OrderedQuantity
						? (int)loadLineItem.OrderedQuantity - (int)loadLineItem.ActualQuantity
						: remainingQuantity;

					loadLineItem.NonSerializedAssetQuantity += quantityToApply;
					// Each matched line receives this entry's lot numbers, replacing any earlier
					// ones, even when its applied quantity is 0.
					loadLineItem.AssetLotNumbers = LotNumberWithQuantity.MapFromApi(nsAsset.LotNumbers);
					remainingQuantity -= quantityToApply;
				}

				// Quantity left after every line has reached its ordered amount is added to the
				// first line rather than dropped.
				if (remainingQuantity > 0)
				{
					existingLineItems.First().NonSerializedAssetQuantity += remainingQuantity;
				}
			}

			// Convert hard goods to line items.
			foreach (var hardGood in orderDetails.Data.HardGoods)
			{
				var existingLineItems = orderedHardGoodLineItems.Where(li => li.IsHardGoodsLineItem && li.HardGoodProductCode.Id == hardGood.ProductCodeTId).ToList();
				if (existingLineItems.None())
				{
					var lineItem = new LoadLineItem { HardGoodProductCode = GetHardGoodProductCode(hardGood.ProductCodeTId, hardGood.ProductCodeName) };
					orderedHardGoodLineItems.Add(lineItem);
					existingLineItems.Add(lineItem);
				}

				var remainingQuantity = hardGood.Quantity;
				foreach (var loadLineItem in existingLineItems)
				{
					// Uses the same capping as the batch-added assets, but compares the quantities
					// without int casts.
					var quantityToApply = ((remainingQuantity + loadLineItem.ActualQuantity) > loadLineItem.OrderedQuantity)
						? loadLineItem.OrderedQuantity - loadLineItem.ActualQuantity
						: remainingQuantity;

					loadLineItem.NonSerializedHardGoodQuantity += quantityToApply;
					loadLineItem.HardGoodLotNumbers = LotNumberWithDecimalQuantity.MapFromApi(hardGood.LotNumbers);
					remainingQuantity -= quantityToApply;
				}

				if (remainingQuantity > 0)
				{
					existingLineItems.First().NonSerializedHardGoodQuantity += remainingQuantity;
				}
			}

			// Boolean keys sort false first. Incomplete lines come first, then lines where the
			// ordered amount does not exceed the actual amount, then the rest by display name.
			return orderedAssetLineItems
				.Concat(orderedHardGoodLineItems)
				.OrderBy(li => li.Completed)
				.ThenBy(li => li.OrderedExceedsActual)
				.ThenBy(li => li.DisplayName)
				.ToList();
		}
	}
}
