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
    /// The sorts' lot step (EnterLotNumberForSort and EnterLotNumberForSortContainer): the next lot
    /// number and, where the device asks for it, the next product code, typed or scanned.
    /// </summary>
    [Activity]
    public class EnterLotNumberForSortActivity : BaseActionActivity, IEnterLotNumberForSortAdapter, IEnterLotNumberForSortContainerAdapter
    {
        private Func<Task> scan;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.enter_lot_number_for_sort);
            FindViewById<TextView>(Resource.Id.sort_lot_number_label).Text = LocalizableStrings.LabelLotNumber;
            FindViewById<TextView>(Resource.Id.sort_product_code_label).Text = LocalizableStrings.LabelProductCode;
            var scanButton = FindViewById<Button>(Resource.Id.sort_lot_scan);
            scanButton.Text = LocalizableStrings.LabelScan;
            scanButton.Click += async (_, _) => await scan.SafeInvokeAsync();
            EnterLotNumberForSortController.Create(this);
        }

        public Func<Task> Scan
        {
            set => scan = value;
        }

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.sort_lot_warning).SetTextAndVisibility(value);
        }

        public Input<string> LotNumber
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.sort_lot_number), value);
        }

        public Input<string> ProductCode
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.sort_product_code), value);
        }

        public bool ShowProductCode
        {
            set => FindViewById(Resource.Id.sort_product_code_row).SetVisibility(value);
        }
    }
}
