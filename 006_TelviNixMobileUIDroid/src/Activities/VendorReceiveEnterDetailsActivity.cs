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
    /// The vendor receipt's details before its assets (VendorReceiveEnterDetails): the lot number and the purchase
    /// order, each typed or scanned and marked where it is required, and the expiration date, typed in the short
    /// date form; each shown as the device collects it.
    /// </summary>
    [Activity]
    public class VendorReceiveEnterDetailsActivity : BaseActionActivity, IVendorReceiveEnterDetailsAdapter
    {
        private Func<Task> scanLotNumber;
        private Func<Task> scanPurchaseOrder;
        private Action<string, bool> validateLotNumber;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.vendor_receive_enter_details);
            FindViewById<TextView>(Resource.Id.receive_lot_number_label).Text = LocalizableStrings.LabelLotNumber;
            FindViewById<TextView>(Resource.Id.receive_purchase_order_label).Text = LocalizableStrings.LabelPurchaseOrder;
            var scanLot = FindViewById<Button>(Resource.Id.receive_lot_number_scan);
            scanLot.Text = LocalizableStrings.LabelScan;
            scanLot.Click += async (_, _) => await scanLotNumber.SafeInvokeAsync();
            var scanPo = FindViewById<Button>(Resource.Id.receive_purchase_order_scan);
            scanPo.Text = LocalizableStrings.LabelScan;
            scanPo.Click += async (_, _) => await scanPurchaseOrder.SafeInvokeAsync();
            var lotNumber = FindViewById<EditText>(Resource.Id.receive_lot_number);
            lotNumber.TextChanged += (_, _) => validateLotNumber?.Invoke(lotNumber.Text, true);
            VendorReceiveEnterDetailsController.Create(this);
        }

        public Input<ScannedItem> LotNumber
        {
            set => this.BindInput(FindViewById<EditText>(Resource.Id.receive_lot_number), value);
        }

        public Func<Task> ScanLotNumber
        {
            set => scanLotNumber = value;
        }

        public Action<string, bool> ValidateLotNumber
        {
            set => validateLotNumber = value;
        }

        /// <summary>
        /// Typing a date sets it; text that is no date clears it.
        /// </summary>
        public Input<DateTime?> ExpirationDate
        {
            set
            {
                var dateField = FindViewById<EditText>(Resource.Id.receive_expiration_date);
                dateField.Hint = DateTime.Today.ToShortDateString();
                dateField.Text = value.Value?.ToShortDateString();
                dateField.TextChanged += (_, _) => value.AfterValueChanged(dateField.Text.ParseAsLocalDateTime());
            }
        }

        public Input<ScannedItem> PurchaseOrder
        {
            set => this.BindInput(FindViewById<EditText>(Resource.Id.receive_purchase_order), value);
        }

        public Func<Task> ScanPurchaseOrder
        {
            set => scanPurchaseOrder = value;
        }

        public bool ShowLotNumber
        {
            set => FindViewById(Resource.Id.receive_lot_number_row).SetVisibility(value);
        }

        public bool ShowLotNumberRequiredIndicator
        {
            set => FindViewById(Resource.Id.receive_lot_number_required).SetVisibility(value);
        }

        public bool ShowPurchaseOrder
        {
            set => FindViewById(Resource.Id.receive_purchase_order_row).SetVisibility(value);
        }

        public bool ShowPurchaseOrderRequiredIndicator
        {
            set => FindViewById(Resource.Id.receive_purchase_order_required).SetVisibility(value);
        }

        public bool ShowExpirationDate
        {
            set => FindViewById(Resource.Id.receive_expiration_date_row).SetVisibility(value);
        }

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.receive_details_warning).SetTextAndVisibility(value);
        }
    }
}
