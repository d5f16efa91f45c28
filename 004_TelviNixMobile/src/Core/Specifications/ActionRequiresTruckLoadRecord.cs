/*
 * Screens an asset against a branch-transfer action through a chain of early-exit checks: the
 * action's id and flag, the device's truck-load mode, the asset's location, the session's
 * inventory location, the all-assets lookup setting and the asset's truck load record. Each check
 * returns true when the case it guards does not apply. Device config and preferences are resolved
 * from the container in the constructor.
 */
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using ActionType = TelviNix.Mobile.UI.Actions.ActionType;

namespace TelviNix.Mobile.Core.Specifications
{
    public class ActionRequiresTruckLoadRecord : IActionRequiresTruckLoadRecord
    {
        private readonly DeviceConfig deviceConfig;
        private readonly IPreferencesManager preferencesManager;

        public ActionRequiresTruckLoadRecord()
        {
            // Current is read once here, at construction.
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            preferencesManager = IoC.Resolve<IPreferencesManager>();
        }

        public bool IsSatisfiedBy(Asset asset, IAction action)
        {
            // A null action counts as satisfied; to go on, the action must both carry the
            // BranchTransfer id and report IsBranchTransfer.
            if (action is null || action.ActionId != (int)ActionType.BranchTransfer || !action.IsBranchTransfer)
                return true;

            if (deviceConfig.TruckLoadType != TruckLoadTypes.OnlineWithTripNumber)
                return true;

            // A location id of 0 lets the asset pass. Asset must not be null by this point, since
            // LocationId is read without a check.
            if (asset.LocationId == 0)
                return true;

            // The session's inventory location comes first; the truck is used only when it is
            // null.
            var inventoryLocation = preferencesManager.AuthenticationSession.InventoryLocation ??
                                   preferencesManager.AuthenticationSession.Truck;
            
            if (inventoryLocation == null || inventoryLocation.Type.GetValueOrDefault() != LocationType.Truck)
                return true;

            if (!deviceConfig.LookupAllAssetsOnTruckForBranchTransfer)
                return true;

            if (asset.HasTruckLoadRecord == true)
                return true;

            return deviceConfig.LookupAllAssetsOnTruckForBranchTransfer && action.IsBranchTransfer;
        }
    }
}
