/*
 * Builds the load line items shown for a sorted trip and sorts a trip's orders by priority or by
 * distance from the device. GetTripLineItems seeds one line per ordered asset and hard-good
 * product code. It then folds scanned serialized assets, not-scanned assets and hard goods into
 * those lines, adding a line when nothing ordered matches. Each product code lookup falls back to
 * a stub holding the trip item's id and name, so every line has a product code to show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.UI.Controllers.Services
{
	public class OrderTripService
	{
		/// <summary>
		/// Match an asset line either by its own product code id or by the empty product code id
		/// its product code points to; both reject hard-good lines.
		/// </summary>
		private static readonly Func<int, LoadLineItem, bool> MatchPcToLineItemPc = (productCodeId, li) => li.IsAssetLineItem && productCodeId == li.ProductCode.Id;
		private static readonly Func<int, LoadLineItem, bool> MatchPcToLineItemEmptyPc = (productCodeId, li) => li.IsAssetLineItem && productCodeId == li.ProductCode.EmptyProductCodeId;
	
		private readonly ProductCodeRepository productCodeRepository;
		private readonly HardGoodProductCodeRepository hardGoodProductCodeRepository;
		private readonly IDeviceLocationInfo deviceLocationInfo;

		public OrderTripService(ProductCodeRepository productCodeRepository, HardGoodProductCodeRepository hardGoodProductCodeRepository, IDeviceLocationInfo deviceLocationInfo)
		{
			this.productCodeRepository = productCodeRepository;
			this.hardGoodProductCodeRepository = hardGoodProductCodeRepository;
			this.deviceLocationInfo = deviceLocationInfo;
		}

		/// <summary>
		/// Serialized assets are matched before the not-scanned loop, because the lines
		/// MatchAssetsToLineItems adds can then be found and reused there. SingleOrDefault throws
		/// when two lines share a product code id, so each code may appear only once in the ordered
		/// lists.
		/// </summary>
		public List<LoadLineItem> GetTripLineItems(SortedTripDetails response)
		{
			var assetLineItems = response.OrderedAssets
				.Select(oa => new LoadLineItem
				{
					ProductCode = GetProductCode(oa),
					OrderedAssetQuantity = oa.Quantity

				})
				.ToList();

			var hardGoodLineItems = response.OrderedHardGoods
				.Select(hg => new LoadLineItem
				{
					HardGoodProductCode = GetHardGoodProductCode(hg),
					OrderedHardGoodQuantity = hg.Quantity
				})
				.ToList();

			MatchAssetsToLineItems(response.Assets, assetLineItems);

			foreach (var nsAsset in response.NotScannedAssets)
			{
				// Not-scanned assets add their whole quantity to the line with the same product
				// code id; an unordered code gets a new line with no ordered quantity set.
				var lineItem = assetLineItems.SingleOrDefault(li => li.IsAssetLineItem && li.ProductCode.Id == nsAsset.ProductCodeTId);

				if (lineItem == null)
				{
					lineItem = new LoadLineItem { ProductCode = GetProductCode(nsAsset) };
					assetLineItems.Add(lineItem);
				}

				lineItem.NonSerializedAssetQuantity += nsAsset.Quantity;
			}

			foreach (var hardGood in response.HardGoods)
			{
				var lineItem = hardGoodLineItems.SingleOrDefault(li => li.IsHardGoodsLineItem && li.HardGoodProductCode.Id == hardGood.ProductCodeTId);

				if (lineItem == null)
				{
					lineItem = new LoadLineItem { HardGoodProductCode = GetHardGoodProductCode(hardGood) };
					hardGoodLineItems.Add(lineItem);
				}

				lineItem.NonSerializedHardGoodQuantity += hardGood.Quantity;
			}

			// Asset and hard-good lines are merged and ordered by DisplayName, so the two kinds
			// interleave.
			return assetLineItems.Concat(hardGoodLineItems).OrderBy(li => li.DisplayName).ToList();
		}

		/// <summary>
		/// Returns the input list itself when it is null or empty or there is no geolocation;
		/// otherwise it fills in distances where it can and returns a new sorted list.
		/// </summary>
		public List<Order> UpdateOrdersGeolocationAndSort(PodSortOptions sortOption, Geolocation geolocation, List<Order> orders)
		{		
			if (orders == null || orders.None() || geolocation == null)
			{
				return orders;
			}

			var deviceLatitude = geolocation.Latitude;
			var deviceLongitude = geolocation.Longitude;

			// Distances are computed only when both device coordinates are below float.MaxValue.
			// Orders without ship-to coordinates keep whatever DistanceFromDevice they already
			// had.
			if (deviceLatitude < float.MaxValue && deviceLongitude < float.MaxValue)
			{
				foreach (var order in orders)
				{
					if (order.ShipToAddress?.Latitude != null && order.ShipToAddress.Longitude != null)
					{
						var shipToLatitude = (double) order.ShipToAddress.Latitude.Value;
						var shipToLongitude = (double) order.ShipToAddress.Longitude.Value;
						var distanceAndDirection = deviceLocationInfo.CalculateDistanceAndDirection(deviceLatitude, deviceLongitude, shipToLatitude, shipToLongitude);
						order.DistanceFromDevice = distanceAndDirection.Distance;
						order.DistanceAndDirection = $"{distanceAndDirection.Distance}{distanceAndDirection.DistanceAbbreviation} {distanceAndDirection.Direction}";
					}
				}
			}

			if (sortOption == PodSortOptions.Distance)
			{
				// An order with no distance sorts as -1, ahead of any distance of -1 or more. Ties
				// go first to orders that have a distance, then to urgent orders, delivery
				// sequence and order number. Example: A at 2.5, B with none and C at 1.0 come out
				// as B, C, A.
				const decimal negOne = -1;
				orders = orders
					.OrderBy(order => order.DistanceFromDevice ?? negOne)
					.ThenByDescending(item => item.DistanceFromDevice.HasValue)
					.ThenByDescending(o => o.Priority == OrderPriority.Urgent)
					.ThenBy(o => o.DeliverySequence)
					.ThenBy(o => o.OrderNumber)
					.ToList();
			}
			else
			{
				orders = orders
					.OrderByDescending(o => o.Priority == OrderPriority.Urgent)
					.ThenBy(o => o.DeliverySequence)
					.ThenBy(o => o.OrderNumber)
					.ToList();
			}

			return orders;
		}

		/// <summary>
		/// Adds one to SerializedAssetQuantity per scanned asset. The line is chosen by whether the
		/// asset's code is an empty code and whether it was picked as empty. When no rule finds a
		/// line, any asset line with the asset's product code id is used, and only after that is a
		/// new line added.
		/// </summary>
		private void MatchAssetsToLineItems(List<SortedTripAsset> assets, List<LoadLineItem> assetLineItems)
		{
			foreach (var asset in assets)
			{
				LoadLineItem lineItem;

				if (asset.IsEmptyProductCode)
                {
                    // An empty-code asset that was not picked as empty counts against the full
                    // product whose EmptyProductCodeId is this code. For example, empty code 12
                    // lands on the ordered full code that points to 12.
                    if (asset.PickedAsEmpty == false)
                    {
                        lineItem = assetLineItems.SingleOrDefault(li => li.ProductCode.IsFull && MatchPcToLineItemEmptyPc.Invoke(asset.ProductCodeTId, li));
                    }
                    else
                    {
                        lineItem = assetLineItems.SingleOrDefault(li => li.ProductCode.IsEmpty && MatchPcToLineItemPc.Invoke(asset.ProductCodeTId, li));
                    }
                }
                else
                {
                    if (asset.PickedAsEmpty == true)
                    {
                        // A full-code asset picked as empty goes to the line for its empty code,
                        // which is created if missing so it never counts on the full line;
                        // FirstOrDefault allows several such lines.
                        lineItem = assetLineItems.FirstOrDefault(li =>
                        {
                            if (li.ProductCode.IsEmpty && asset.EmptyProductCodeId.HasValue)
                            {
                                return MatchPcToLineItemPc.Invoke(asset.EmptyProductCodeId.Value, li);
                            }

                            return false;
                        });

                        if (lineItem == null)
                        {
                            lineItem = new LoadLineItem { ProductCode = GetEmptyProductCode(asset) };
                            assetLineItems.Add(lineItem);
                        }
                    }
                    else
                    {
                        lineItem = assetLineItems.SingleOrDefault(li => li.ProductCode.IsFull && MatchPcToLineItemPc.Invoke(asset.ProductCodeTId, li));
                    }
                }

                if (lineItem == null)
				{
					var existingLineItem = assetLineItems.SingleOrDefault(li => MatchPcToLineItemPc.Invoke(asset.ProductCodeTId, li));

					if (existingLineItem != null)
					{
						lineItem = existingLineItem;
					}
					else
					{
						lineItem = new LoadLineItem { ProductCode = GetProductCode(asset) };
						assetLineItems.Add(lineItem);
					}
				}

				lineItem.SerializedAssetQuantity++;
			}
		}

		/// <summary>
		/// The repository is queried only for a positive EmptyProductCodeId. The stub keeps the
		/// asset's own id and name, so a failed lookup labels the line with the scanned code.
		/// </summary>
		private ProductCode GetEmptyProductCode(SortedTripAsset asset)
		{
			var pc = asset.EmptyProductCodeId > 0
				? productCodeRepository.Get(asset.EmptyProductCodeId.Value)
				: null;

			if (pc == null)
			{
				pc = new ProductCode();
				pc.Id = asset.ProductCodeTId;
				pc.Name = asset.ProductCodeName;
			}

			return pc;
		}

		private ProductCode GetProductCode(SortedTripAsset asset)
		{
			var pc = productCodeRepository.Get(asset.ProductCodeTId);

			if (pc == null)
			{
				pc = new ProductCode();
				pc.Id = asset.ProductCodeTId;
				pc.Name = asset.ProductCodeName;
			}

			return pc;
		}

		private ProductCode GetProductCode(SortedTripItemWithQuantity item)
		{
			var pc = productCodeRepository.Get(item.ProductCodeTId);

			if (pc == null)
			{
				pc = new ProductCode();
				pc.Id = item.ProductCodeTId;
				pc.Name = item.ProductCodeName;
			}

			return pc;
		}

		private HardGoodProductCode GetHardGoodProductCode(SortedTripHardGoodItemWithQuantity item)
		{
			var hardGoodPc = hardGoodProductCodeRepository.Get(item.ProductCodeTId);

			if (hardGoodPc == null)
			{
				hardGoodPc = new HardGoodProductCode();
				hardGoodPc.Id = item.ProductCodeTId;
				hardGoodPc.Name = item.ProductCodeName;
			}

			return hardGoodPc;
		}
	}
}
