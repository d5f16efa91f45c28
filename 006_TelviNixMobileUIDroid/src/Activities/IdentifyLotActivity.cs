using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The lot label printing's first step: a scanned asset's tag finds its lot on the server, which
    /// the screen shows (marked when it is a ramp lot).
    /// </summary>
    [Activity]
    public class IdentifyLotActivity : BaseActionActivity, IIdentifyLotAdapter
    {
        private Func<Task> scan;
        private string warningMessage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.identify_lot);
            var scanButton = FindViewById<Button>(Resource.Id.identify_lot_scan);
            scanButton.Text = LocalizableStrings.LabelScan;
            scanButton.Click += async (_, _) => await scan.SafeInvokeAsync();
            IdentifyLotController.Create(this);
        }

        public string Instructions
        {
            set => FindViewById<TextView>(Resource.Id.identify_lot_instructions).SetTextAndVisibility(value);
        }

        public string LotNumber
        {
            set => FindViewById<TextView>(Resource.Id.identify_lot_details).SetTextAndVisibility(value.HasValue() ? $"{LocalizableStrings.LabelLotNumber}: {value}" : null);
        }

        public bool IsRampLot
        {
            set => FindViewById(Resource.Id.identify_lot_ramp_lot).SetVisibility(value);
        }

        public Func<Task> Scan
        {
            set => scan = value;
        }

        public string WarningMessage
        {
            get => warningMessage;
            set
            {
                warningMessage = value;
                FindViewById<TextView>(Resource.Id.identify_lot_warning).SetTextAndVisibility(value);
            }
        }
    }
}
