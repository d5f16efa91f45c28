using Android.App;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The vendor receipt's enter-assets step when each asset gets the full product code generated
    /// for its asset family: the entered assets, each with its capacity.
    /// </summary>
    [Activity]
    public class VendorReceiveEnterAssetsAndGenerateProductCodeActivity : EnterAssetsActivity, IVendorReceiveEnterAssetsWithProductCodeGenerationAdapter
    {
        protected override void CreateController() => VendorReceiveEnterAssetsWithProductCodeGenerationController.Create(this);

        public EnteredItemFormatter EnteredItemFormatter
        {
            set => EnterAssetsComponent.EnteredItemFormatter = value;
        }
    }
}
