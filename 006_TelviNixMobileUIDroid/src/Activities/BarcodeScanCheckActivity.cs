using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Checks the device's scanner (BarcodeScanCheck): each scan shows its value; Scan tries the
    /// camera instead.
    /// </summary>
    [Activity]
    public class BarcodeScanCheckActivity : BaseModalActivity, IScanCheckAdapter
    {
        private Func<Task> scan;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.barcode_scan_check);
            FindViewById<Button>(Resource.Id.scan_check_scan).Click += async (_, _) => await scan.SafeInvokeAsync();
            BaseController<IScanCheckAdapter, ScanCheckController>.Create(this);
        }

        public string ScannedValue
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.scan_check_value).Text = value);
        }

        public Func<Task> Scan
        {
            set => scan = value;
        }
    }
}
