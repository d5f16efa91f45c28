/*
 * Decides whether an asset or bulk tank in a paperless delivery ships, returns or transfers.
 * IsShipCore settles the cases fixed by the action alone. The public methods then apply lost
 * status, the related-holder prompt and the device setting that treats assets off the truck or
 * with a customer as returns. Interactive paths await a modal through the navigation provider,
 * while IsShipForStandardAsset never prompts.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers.Services
{
	public class PaperlessDeliveryAssetDirectionEvaluator
	{
		private readonly DeviceConfig deviceConfig;
		private readonly HolderRepository holderRepository;
		private readonly INavigationProvider navigationProvider;
		private readonly ProductCodeRepository productCodeRepository;
		private readonly TruckRepository truckRepository;

		/// <summary>
		/// Common shape for an asset that arrives either as an Asset or as a search result. MapFrom
		/// returns null for null input, which the evaluators treat as an unknown asset.
		/// </summary>
		public class AssetInfo
		{
			public int? AssetId { get; set; }

			public string TrackNum { get; set; }

			public string SerialNumber { get; set; }

			public AssetStatus Status { get; set; }

			public int? ProductCodeId { get; set; }

			public int LocationId { get; set; }

			public int? HolderId { get; set; }

			public static AssetInfo MapFrom(Asset asset)
			{
				if (asset == null)
				{
					return null;
				}

				var assetInfo = new AssetInfo
				{
					AssetId = asset.Id,
					TrackNum = asset.TrackNum,
					SerialNumber = asset.SerialNumber,
					Status = asset.Status,
					ProductCodeId = asset.ProductCodeId,
					LocationId = asset.LocationId,
					HolderId = asset.HolderId
				};

				return assetInfo;
			}

			public static AssetInfo MapFrom(AssetSearchResult assetSearchResult)
			{
				if (assetSearchResult == null)
				{
					return null;
				}

				var assetInfo = new AssetInfo
				{
					AssetId = assetSearchResult.TId,
					TrackNum = assetSearchResult.Tag,
					SerialNumber = assetSearchResult.SerialNumber,
					Status = assetSearchResult.Status,
					ProductCodeId = assetSearchResult.ProductCodeId,
					LocationId = assetSearchResult.LocationId,
					HolderId = assetSearchResult.HolderId
				};

				return assetInfo;
			}
		}

		public PaperlessDeliveryAssetDirectionEvaluator(IDeviceConfigManager deviceConfigManager, TruckRepository truckRepository, INavigationProvider navigationProvider, ProductCodeRepository productCodeRepository, HolderRepository holderRepository)
		{
			// Current is read once, so every later decision uses the config captured here.
			deviceConfig = deviceConfigManager.Current;
			this.holderRepository = holderRepository;
			this.navigationProvider = navigationProvider;
			this.productCodeRepository = productCodeRepository;
			this.truckRepository = truckRepository;
		}

		/// <summary>
		/// The first matching rule wins, in this order: action-only rules, lost status,
		/// related-holder prompt, then the device setting; anything left ships. Past the first
		/// check assetInfo is never null, because IsShipCore always decides for a null asset.
		/// </summary>
		public async Task<DeliveryDirection> GetStandardAssetDeliveryDirection(AssetInfo assetInfo, IAction action, IAdapter adapter)
		{
			var isShip = IsShipCore(action, forUnknownAsset: assetInfo == null);

			if (isShip != null)
			{
				return isShip.Value ? DeliveryDirection.Ship : DeliveryDirection.Return;
			}

			if (assetInfo?.Status == AssetStatus.Lost)
			{
				return DeliveryDirection.Return;
			}

			// Once the driver has chosen to transfer additional assets, later assets at related
			// holders in the same delivery transfer without another prompt.
			if (action is DeliveryAction deliveryAction && ShouldPromptUserForDirection(deliveryAction.Order, assetInfo))
			{
				return deliveryAction.IsTransferringAssetsFromRelatedHolders
					? DeliveryDirection.Transfer
					: await PromptUserForDirection(deliveryAction, assetInfo, adapter);
			}

			// With AssetsNotOnTruck, an asset with no location, location 0, or a location that is
			// not a known truck is returned; with AssetsWithCustomer, any positive holder id
			// returns it.
			if (deviceConfig.AssetsTreatedAsReturnsForPaperlessDelivery == AssetsTreatedAsReturnsOptions.AssetsNotOnTruck)
            {
				if (IsLocationUnknown(assetInfo?.LocationId) || IsNotTruck(assetInfo?.LocationId))
				{
					return DeliveryDirection.Return;
				}
			}
            
			if (deviceConfig.AssetsTreatedAsReturnsForPaperlessDelivery == AssetsTreatedAsReturnsOptions.AssetsWithCustomer
				&& assetInfo?.HolderId > 0)
			{
				return DeliveryDirection.Return;
			}

			return DeliveryDirection.Ship;
		}

		private bool ShouldPromptUserForDirection(Order order, AssetInfo assetInfo)
		{
			return deviceConfig.PromptUserForPodDeliveryDirectionWhenAssetIsAtRelatedHolder
				&& IsAtRelatedHolder(order, assetInfo);
		}

		/// <summary>
		/// False when either holder id is missing or both ids name the same holder. Otherwise both
		/// holders must load and the current one must be related to the order's holder.
		/// </summary>
		private bool IsAtRelatedHolder(Order order, AssetInfo assetInfo)
		{
			var orderHolderId = order?.HolderId;
			var currentHolderId = assetInfo?.HolderId;

			if (orderHolderId == null || currentHolderId == null || orderHolderId == currentHolderId)
			{
				return false;
			}

			var orderHolder = holderRepository.Get(orderHolderId.Value);
			var currentHolder = holderRepository.Get(currentHolderId.Value);

			return currentHolder != null
				&& orderHolder != null
				&& currentHolder.IsRelatedTo(orderHolder);
		}

		private async Task<DeliveryDirection> PromptUserForDirection(DeliveryAction deliveryAction, AssetInfo assetInfo, IAdapter adapter)
		{
			// Product id 0 is looked up when the asset has none, and a null product leaves the
			// name null. The track number is shown in preference to the serial number.
			var product = productCodeRepository.Get(assetInfo?.ProductCodeId ?? 0);
			var options = new ChooseTransferOrReturnOptions
			{
				AssetIdentifier = assetInfo?.TrackNum ?? assetInfo?.SerialNumber,
				ProductCodeName = product?.Name
			};
			var result = await navigationProvider.ShowModalAsync<ChooseTransferOrReturnResult>(adapter, MobileViews.ChooseTransferOrReturn, options);

			// This sets the flag checked before prompting in GetStandardAssetDeliveryDirection, so
			// the driver's answer about additional assets carries over to the rest of this
			// delivery action.
			if (result.IsTransfer)
			{
				deliveryAction.IsTransferringAssetsFromRelatedHolders = result.TransferAdditionalAssets;
				return DeliveryDirection.Transfer;
			}

			return DeliveryDirection.Return;
		}

		/// <summary>
		/// Whether a standard asset ships under the action-type, lost-status and device config rules,
		/// without asking the driver: a null asset ships like an unknown one.
		/// </summary>
		public bool IsShipForStandardAsset(Asset asset, BaseDeliveryAction action)
		{
			// Transfer has no bool form, so an asset at a related holder falls through to lost
			// status and the device setting.
			var assetInfo = AssetInfo.MapFrom(asset);
			var isShip = IsShipCore(action, forUnknownAsset: assetInfo == null);

			if (isShip != null)
			{
				return isShip.Value;
			}

			if (assetInfo.Status == AssetStatus.Lost)
			{
				return false;
			}

			if (deviceConfig.AssetsTreatedAsReturnsForPaperlessDelivery == AssetsTreatedAsReturnsOptions.AssetsNotOnTruck
				&& (IsLocationUnknown(assetInfo.LocationId) || IsNotTruck(assetInfo.LocationId)))
			{
				return false;
			}

			return !(deviceConfig.AssetsTreatedAsReturnsForPaperlessDelivery == AssetsTreatedAsReturnsOptions.AssetsWithCustomer
				&& assetInfo.HolderId > 0);
		}

		public async Task<bool> IsShipForBulkTank(BaseDeliveryAction action, ProductCode productCode, IAdapter adapter)
		{
			// A bulk tank is never unknown, so only a return action or a branch transfer decides
			// without asking. Otherwise the driver chooses, and productCode must then be non-null.
			var result = IsShipCore(action, false);

			if (result != null)
			{
				return result.Value;
			}

			return await navigationProvider.ShowModalAsync<bool>(
				adapter,
				MobileViews.ChooseShipOrReturn,
				new ChooseShipOrReturnOptions
				{
					ProductCodeName = productCode.Name,
					ProductCodeDescription = productCode.Description
				});
		}

		/// <summary>
		/// A return action gives false even for an unknown asset, because it is checked first. An
		/// unknown asset or a branch-transfer delivery gives true, and null leaves the decision to
		/// the caller's own rules.
		/// </summary>
		private static bool? IsShipCore(IAction action, bool forUnknownAsset)
		{
			if (action is ReturnAssetsAction)
			{
				return false;
			}

			if (forUnknownAsset)
			{
				return true;
			}

			if (action is DeliveryAction deliveryAction && deliveryAction.IsBranchTransfer)
			{
				return true;
			}

			return null;
		}

		private bool IsLocationUnknown(int? locationId)
		{
			return locationId == null || locationId == 0;
		}

        /// <summary>
        /// A null location counts as both unknown and not a truck; the truck repository is asked
        /// only about a real id.
        /// </summary>
        private bool IsNotTruck(int? locationId)
        {
			return locationId == null
				? true
				: truckRepository.GetTruck(locationId.Value) == null;
        }
    }
}
