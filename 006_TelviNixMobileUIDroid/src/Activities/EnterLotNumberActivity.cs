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
    /// A generic action's lot number step: the lot number, typed or scanned (marked when it is
    /// required), and the expiration date where the action collects it, typed in the short date form.
    /// </summary>
    [Activity]
    public class EnterLotNumberActivity : BaseActionActivity, IEnterLotNumberAdapter
    {
        private Func<Task> scanLotNumber;
        private Action<string, bool> validateLotNumber;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.enter_lot_number);
            FindViewById<TextView>(Resource.Id.lot_number_label).Text = LocalizableStrings.LabelLotNumber;
            var scanButton = FindViewById<Button>(Resource.Id.lot_number_scan);
            scanButton.Text = LocalizableStrings.LabelScan;
            scanButton.Click += async (_, _) => await scanLotNumber.SafeInvokeAsync();
            var lotNumber = FindViewById<EditText>(Resource.Id.lot_number_value);
            lotNumber.TextChanged += (_, _) => validateLotNumber?.Invoke(lotNumber.Text, true);
            EnterLotNumberController.Create(this);
        }

        public Input<ScannedItem> LotNumber
        {
            set => this.BindInput(FindViewById<EditText>(Resource.Id.lot_number_value), value);
        }

        public Func<Task> ScanLotNumber
        {
            set => scanLotNumber = value;
        }

        public Action<string, bool> ValidateLotNumber
        {
            set => validateLotNumber = value;
        }

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.lot_number_warning).SetTextAndVisibility(value);
        }

        public bool ShowLotRequiredIndicator
        {
            set => FindViewById(Resource.Id.lot_number_required).SetVisibility(value);
        }

        public bool ShowExpirationDate
        {
            set => FindViewById(Resource.Id.lot_expiration_date_row).SetVisibility(value);
        }

        /// <summary>
        /// Typing a date sets it; text that is no date clears it.
        /// </summary>
        public Input<DateTime?> ExpirationDate
        {
            set
            {
                var dateField = FindViewById<EditText>(Resource.Id.lot_expiration_date);
                dateField.Hint = DateTime.Today.ToShortDateString();
                dateField.Text = value.Value?.ToShortDateString();
                dateField.TextChanged += (_, _) => value.AfterValueChanged(dateField.Text.ParseAsLocalDateTime());
            }
        }
    }
}
