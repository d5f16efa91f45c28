using Android.App;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Scans items of one kind (a tag, a serial number, a lot, a customer ...) with the camera
    /// (ScanItems): the instructions, the last value scanned, and Cancel, which returns what was
    /// scanned.
    /// </summary>
    [Activity]
    public class ScanItemsActivity : BaseBarcodeScannerActivity, IScanItemsAdapter
    {
        protected override void CreateController()
        {
            ShowCancelButton = true;
            ScanItemsController.Create(this, GetOptions<ScanItemsOptions>() ?? new ScanItemsOptions());
        }

        public string Instructions
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.scan_instructions).SetTextAndVisibility(value));
        }

        public string LastScannedValue
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.scan_last_value).SetTextAndVisibility(value));
        }
    }
}
