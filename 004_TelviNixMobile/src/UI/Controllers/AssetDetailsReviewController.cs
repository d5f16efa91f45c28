/*
 * Shows review details for an asset being added. It switches the base review's full-product-code
 * mapping on only when the current device configuration enables both related flags.
 */
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers
{
    public class AssetDetailsReviewController : BaseReviewAssetDetailsController<IAssetDetailsReviewAdapter, AddNewAction, AssetDetailsReviewController>
    {
        readonly DeviceConfig deviceConfig;

        public AssetDetailsReviewController(IAssetDetailsReviewAdapter adapter) : base(adapter)
        {
            // The configuration is read once, at construction, so later changes to the current
            // config are not seen by this instance.
            this.deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        }

        protected override bool MapToFullProductCode
        {
            get
            {
                // Both flags must be true. If either is off, the base review keeps its default
                // mapping.
                return deviceConfig.GenerateEmptyProductCodeUsingAssetFamily && deviceConfig.UseFullProductCodeDuringAddNewGenericWithLookup;
            }
        }
    }
}
