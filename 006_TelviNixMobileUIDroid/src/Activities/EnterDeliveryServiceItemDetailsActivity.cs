using Android.App;
using Android.OS;
using Android.Text;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// A service item of a delivery: its resolution code, the serial number of the serviced item
    /// (typed or scanned), notes, and the unit price where it may change.
    /// </summary>
    [Activity]
    public class EnterDeliveryServiceItemDetailsActivity : BaseSecondaryWorkflowActivity, IEnterDeliveryServiceItemDetailsAdapter
    {
        private Func<Task> scanSerialNumber;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.enter_delivery_service_item_details);
            var scan = FindViewById<Button>(Resource.Id.service_item_scan_serial);
            scan.Text = LocalizableStrings.LabelScan;
            scan.Click += async (_, _) => await scanSerialNumber.SafeInvokeAsync();
            FindViewById<EditText>(Resource.Id.service_item_serial_number).Hint = LocalizableStrings.PlaceholderSerialNumber;
            FindViewById<EditText>(Resource.Id.service_item_notes).Hint = LocalizableStrings.LabelNotes;
            CreateController();
        }

        protected virtual void CreateController() => EnterDeliveryServiceItemDetailsController.Create(this);

        public string ItemName
        {
            set => FindViewById<TextView>(Resource.Id.service_item_name).Text = value;
        }

        public string ItemDescription
        {
            set => FindViewById<TextView>(Resource.Id.service_item_description).Text = value;
        }

        public ISearchableRowComponentAdapter ResolutionCode => FindViewById<SearchableRowComponent>(Resource.Id.service_item_resolution_code);

        public bool ShowSerialNumber
        {
            set => FindViewById(Resource.Id.service_item_serial).SetVisibility(value);
        }

        public bool SerialNumberRequired
        {
            set => FindViewById(Resource.Id.service_item_serial_required).SetVisibility(value);
        }

        public Input<string> SerialNumber
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.service_item_serial_number), value);
        }

        public Func<Task> ScanSerialNumber
        {
            set => scanSerialNumber = value;
        }

        public int SerialNumberMaxLength
        {
            set => FindViewById<EditText>(Resource.Id.service_item_serial_number).SetFilters(new IInputFilter[] { new InputFilterLengthFilter(value) });
        }

        public string Comments
        {
            set => FindViewById<TextView>(Resource.Id.service_item_comments).SetTextAndVisibility(value);
        }

        public Input<string> Notes
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.service_item_notes), value);
        }

        public bool NotesRequired
        {
            set => FindViewById(Resource.Id.service_item_notes_required).SetVisibility(value);
        }

        public bool EnablePriceAdjustment
        {
            set => FindViewById(Resource.Id.service_item_unit_price).SetVisibility(value);
        }

        public IOverrideUnitPriceComponentAdapter OverrideUnitPriceComponentAdapter => FindViewById<OverrideUnitPriceComponent>(Resource.Id.service_item_unit_price);
    }
}
