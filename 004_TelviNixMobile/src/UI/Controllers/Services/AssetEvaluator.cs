/*
 * Decides whether an asset counts as shipped or returned during an action. IsShipCore settles the
 * clear cases for both public methods: return-assets actions are returns, unknown assets are
 * ships, branch-transfer deliveries are ships, and null means undecided. For proof of delivery,
 * undecided cases go on to the asset's status and the device setting for which assets count as
 * returns. For bulk tanks, undecided cases are left to the user in a modal dialog.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Services
{
    using System.Threading.Tasks;
    using Models;
    using Infrastructure;
    using Infrastructure.Interfaces;
    using Data.Repositories.Reference;
    using Extensions;
    using UI.Adapters;
    using UI.Actions;
    using Options;
    using Services;

    public class AssetEvaluator
    {
        private readonly DeviceConfig deviceConfig;
        private readonly TruckRepository truckRepository;
        private readonly INavigationProvider navigationProvider;

        public AssetEvaluator(IDeviceConfigManager deviceConfigManager, TruckRepository truckRepository, INavigationProvider navigationProvider)
        {
            deviceConfig = deviceConfigManager.Current;
            this.truckRepository = truckRepository;
            this.navigationProvider = navigationProvider;
        }

        /// <summary>
        /// Example: under AssetsNotOnTruck, a known asset at a location with no truck yields false,
        /// a return. Under AssetsWithCustomer, an asset with a holder yields false. Anything that
        /// reaches the end is a ship.
        /// </summary>
        public bool IsShipForPod(Asset asset, BaseAction action)
        {
            // A null asset is passed as unknown, so IsShipCore never returns null for it. The
            // asset dereferences below therefore run only for a real asset.
            var isShipCore = IsShipCore(action, forUnknownAsset: asset == null);
            if (isShipCore != null)
            {
                return isShipCore.Value;
            }

            // Lost assets are returns whatever the configured setting.
            if (asset?.Status == AssetStatus.Lost)
            {
                return false;
            }

            if (deviceConfig.AssetsTreatedAsReturnsForPaperlessDelivery == AssetsTreatedAsReturnsOptions.AssetsNotOnTruck)
            {
                // An unknown location short-circuits before the truck repository lookup.
                if (IsLocationUnknown(asset.LocationId) || IsNotTruck(asset.LocationId))
                {
                    return false;
                }
            }

            if (deviceConfig.AssetsTreatedAsReturnsForPaperlessDelivery == AssetsTreatedAsReturnsOptions.AssetsWithCustomer && asset.HolderStr.HasValue())
            {
                return false;
            }

            return true;
        }

        public async Task<bool> IsBulkTankShip(BaseDeliveryAction action, ProductCode productCode, IAdapter adapter)
        {
            // Passing false skips the unknown-asset rule, so only return-assets actions and branch
            // transfers are decided without asking.
            var isShipCore = IsShipCore(action, forUnknownAsset: false);
            if (isShipCore != null)
            {
                return isShipCore.Value;
            }

            // Otherwise the result is the user's answer in the ChooseShipOrReturn modal, which
            // shows the product code's name and description.
            return await navigationProvider.ShowModalAsync<bool>(adapter, MobileViews.ChooseShipOrReturn, new ChooseShipOrReturnOptions
            {
                ProductCodeName = productCode.Name,
                ProductCodeDescription = productCode.Description
            });
        }

        private static bool? IsShipCore(BaseAction action, bool forUnknownAsset)
        {
            // Checked first, so a return-assets action yields a return even for an unknown asset.
            if (action is ReturnAssetsAction)
            {
                return false;
            }

            if (forUnknownAsset)
            {
                return true;
            }

            var deliveryAction = action as DeliveryAction;
            if (deliveryAction != null && deliveryAction.IsBranchTransfer)
            {
                return true;
            }

            return null;
        }

        private bool IsLocationUnknown(int locationId)
        {
            return locationId == (int)Location.Unknown;
        }

        /// <summary>
        /// A location counts as not a truck when the truck repository returns no truck for that id.
        /// </summary>
        private bool IsNotTruck(int? locationId)
        {
            return truckRepository.GetTruck(locationId.Value) == null;
        }
    }
}
