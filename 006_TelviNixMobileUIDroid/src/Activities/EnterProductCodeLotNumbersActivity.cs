using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// A secondary workflow step that collects a product's lot numbers: each is typed and added, or
    /// scanned, and the list shows those collected.
    /// </summary>
    [Activity]
    public class EnterProductCodeLotNumbersActivity : BaseSecondaryWorkflowActivity, IEnterProductCodeLotNumberAdapter
    {
        private Func<Task> scanLotNumber;
        private Action addLotNumberClicked;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.enter_product_code_lot_numbers);
            FindViewById<TextView>(Resource.Id.product_code_lot_number_label).Text = LocalizableStrings.LabelLotNumber;
            var scan = FindViewById<Button>(Resource.Id.product_code_lot_number_scan);
            scan.Text = LocalizableStrings.LabelScan;
            scan.Click += async (_, _) => await scanLotNumber.SafeInvokeAsync();
            var add = FindViewById<Button>(Resource.Id.product_code_lot_number_add);
            add.Text = LocalizableStrings.Add;
            add.Click += (_, _) => addLotNumberClicked?.Invoke();
            EnterProductCodeLotNumbersController.Create(this);
        }

        public IEnumerable<string> CollectedLotNumbers
        {
            set => FindViewById<ListView>(Resource.Id.product_code_lot_numbers).Adapter = new StringAdapter(this, value.ToList());
        }

        public Input<ScannedItem> CurrentLotNumber
        {
            set => this.BindInput(FindViewById<EditText>(Resource.Id.product_code_lot_number), value);
        }

        public Action AddLotNumber { get; set; }

        public Func<Task> ScanLotNumber
        {
            set => scanLotNumber = value;
        }

        public Action AddLotNumberClicked
        {
            set => addLotNumberClicked = value;
        }

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.product_code_lot_number_warning).SetTextAndVisibility(value);
        }
    }
}
