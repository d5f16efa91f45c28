using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The first step of printing all of a fill's lot labels: a scanned asset's tag finds its fill
    /// record on the server, which the screen shows.
    /// </summary>
    [Activity]
    public class IdentifyFillRecordActivity : BaseActionActivity, IIdentifyFillRecordAdapter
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
            IdentifyFillRecordController.Create(this);
        }

        public string Instructions
        {
            set => FindViewById<TextView>(Resource.Id.identify_lot_instructions).SetTextAndVisibility(value);
        }

        public LotLabelFillRecordDetails FillRecord
        {
            set => FindViewById<TextView>(Resource.Id.identify_lot_details).SetTextAndVisibility(value == null ? null : LotLabelText.Describe(value));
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

    /// <summary>
    /// The lines that show a fill record: its lot, when and where it was filled and by whom, and its
    /// products with their asset counts.
    /// </summary>
    internal static class LotLabelText
    {
        public static string Describe(LotLabelFillRecordDetails record) => string.Join("\n", new[]
            {
                $"{LocalizableStrings.LabelLotNumber}: {record.LotNumber}",
                record.ProductionDate.ToShortDateString(),
                record.FillRecordUserName,
                record.LocationStr
            }
            .Concat(record.Products.Select(p => $"{p.ProductCodeName}: {p.Assets.Count}"))
            .Where(line => line.HasValue()));
    }
}
