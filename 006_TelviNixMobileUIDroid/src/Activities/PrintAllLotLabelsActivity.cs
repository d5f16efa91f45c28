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
    /// The fill record whose lot labels are printed, all at once with Print on the label printer.
    /// </summary>
    [Activity]
    public class PrintAllLotLabelsActivity : BaseActionActivity, IPrintAllLotLabelsAdapter
    {
        private Func<Task> printLotLabels;
        private string warningMessage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.print_lot_labels);
            var print = FindViewById<Button>(Resource.Id.print_labels_print);
            print.Text = LocalizableStrings.LabelPrint;
            print.Click += async (_, _) => await printLotLabels.SafeInvokeAsync();
            PrintAllLotLabelsController.Create(this);
        }

        public LotLabelFillRecordDetails LotDetails
        {
            set => FindViewById<TextView>(Resource.Id.print_labels_details).SetTextAndVisibility(value == null ? null : LotLabelText.Describe(value));
        }

        public bool CanPrint
        {
            set => FindViewById(Resource.Id.print_labels_print).Enabled = value;
        }

        public Func<Task> PrintLotLabels
        {
            set => printLotLabels = value;
        }

        public string WarningMessage
        {
            get => warningMessage;
            set
            {
                warningMessage = value;
                FindViewById<TextView>(Resource.Id.print_labels_warning).SetTextAndVisibility(value);
            }
        }
    }
}
