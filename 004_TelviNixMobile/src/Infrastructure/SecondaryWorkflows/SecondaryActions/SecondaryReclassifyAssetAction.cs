/*
 * Chooses the reclassify-asset views from the device's ReclassifyAssetActionMode. The offline and
 * connected-initializable modes pick a product code directly. The connected generate and
 * per-family-and-capacity modes go through asset family selection instead.
 */
using TelviNix.Mobile.Models;
using MobileViews = TelviNix.Mobile.Infrastructure.Interfaces.MobileViews;

namespace TelviNix.Mobile.Infrastructure.SecondaryWorkflows.SecondaryActions;

public class SecondaryReclassifyAssetAction : SecondaryAction
{
    public override bool IsViewValid(SecondaryWorkflow workflow, MobileViews view)
    {
        DeviceConfig deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        
        if (view == MobileViews.SelectAssetProductCode)
        {
            return  deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.Offline ||
                    deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.ConnectedEnterInitializableProductCodes;
        }

        // Every view except the asset family picker passes; that picker needs one of the two modes
        // listed.
        return view != MobileViews.SecondarySelectAssetFamily ||
               deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.ConnectedGenerateProductCodes ||
               deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.ConnectedEnterProuductCodePerAssetFamilyAndCapacity;
    }
}
