/*
 * Picks the maintenance container check from the device configuration. It uses the empty-container
 * check when maintenance on empty containers is allowed, and the check that rejects containers
 * otherwise. Both are shared static instances.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications {
    internal static class MaintenanceContainerSpecificationFactory {
        
        private static readonly IsNotContainerSpecification blocksAll = new ();
        private static readonly ContainerIsEmptyForMaintenanceSpecification allowsEmpty = new ();
        
        internal static ISpecification<EnteredAssetData> For(DeviceConfig deviceConfig) => deviceConfig.AllowMaintenanceOnEmptyContainers
            ? allowsEmpty
            : blocksAll;
    }
}
