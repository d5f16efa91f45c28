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
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The order's details shown from a paperless delivery's entry step: its number, customer, purchase order and
    /// delivery notes; Done closes it.
    /// </summary>
    [Activity]
    public class OrderDetailsActivity : BaseModalActivity, IOrderDetailsAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.order_details);
            OrderDetailsController.Create(this, GetData<OrderDetails>());
        }

        private void SetText(int id, string label, string value) =>
            FindViewById<TextView>(id).SetTextAndVisibility(value.HasValue() ? $"{label}: {value}" : null);

        public string OrderNumber
        {
            set => SetText(Resource.Id.order_details_number, LocalizableStrings.LabelDeliveryNumber, value);
        }

        public string Customer
        {
            set => SetText(Resource.Id.order_details_customer, LocalizableStrings.LabelCustomer, value);
        }

        public string PurchaseOrderNumber
        {
            set => SetText(Resource.Id.order_details_purchase_order, LocalizableStrings.LabelPurchaseOrder, value);
        }

        public string DeliveryNotes
        {
            set => SetText(Resource.Id.order_details_delivery_notes, LocalizableStrings.LabelDeliveryNotes, value);
        }
    }

    /// <summary>
    /// The common carrier that takes a delivery: the carrier from its search (or a name typed in), the tracking
    /// number typed, scanned with the device's scanner or from the scan screen, and the freight charge and carrier
    /// invoice number where the device config collects them. Done returns them, back leaves the carrier as it was.
    /// </summary>
    [Activity]
    public class EnterCommonCarrierDetailsActivity : BaseModalActivity, IEnterCommonCarrierDetailsAdapter
    {
        private Func<Task> scanTrackingNumber;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.enter_common_carrier_details);
            var scan = FindViewById<Button>(Resource.Id.carrier_scan_tracking_number);
            scan.Text = LocalizableStrings.LabelScan;
            scan.Click += async (_, _) => await scanTrackingNumber.SafeInvokeAsync();
            EnterCommonCarrierDetailsController.Create(this, GetData<CarrierResult>());
        }

        private EditText TrackingNumberText => FindViewById<EditText>(Resource.Id.carrier_tracking_number);

        private EditText FreightChargeText => FindViewById<EditText>(Resource.Id.carrier_freight_charge);

        private EditText InvoiceNumberText => FindViewById<EditText>(Resource.Id.carrier_invoice_number);

        public ISearchableRowComponentAdapter CommonCarrierSearch => FindViewById<SearchableRowComponent>(Resource.Id.carrier_search);

        public Input<ScannedItem> TrackingNumberScanned
        {
            set => this.BindInput(TrackingNumberText, value);
        }

        public Func<Task> ScanTrackingNumber
        {
            set => scanTrackingNumber = value;
        }

        public bool EnableFreightChargeAndInvoiceNumber
        {
            set
            {
                FreightChargeText.SetVisibility(value);
                InvoiceNumberText.SetVisibility(value);
            }
        }

        public int CarrierId { get; set; }

        public string TrackingNumber
        {
            get => TrackingNumberText.Text;
            set => TrackingNumberText.Text = value;
        }

        public string FreightCharge
        {
            get => FreightChargeText.Text;
            set => FreightChargeText.Text = value;
        }

        public string CarrierInvoiceNumber
        {
            get => InvoiceNumberText.Text;
            set => InvoiceNumberText.Text = value;
        }
    }

    /// <summary>
    /// The asset of a delivery complaint: the delivery's assets that it may be, one of them chosen, or another one
    /// scanned, keyed in or added as not scanned (where the complaint takes them).
    /// </summary>
    [Activity]
    public class DeliveryComplaintEnterAssetsActivity : BaseSecondaryWorkflowActivity, IDeliveryComplaintEnterAssetsAdapter
    {
        private List<IEnteredItem> availableAssets = new List<IEnteredItem>();
        private Func<Task> scan;
        private Func<Task> keyIn;
        private Func<Task> addNsAssets;
        private Action<IEnteredItem> itemSelected;

        private ListView List => FindViewById<ListView>(Resource.Id.complaint_assets_list);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.delivery_complaint_enter_assets);
            FindViewById<Button>(Resource.Id.complaint_assets_scan).Click += async (_, _) => await scan.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.complaint_assets_key_in).Click += async (_, _) => await keyIn.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.complaint_assets_add_not_scanned).Click += async (_, _) => await addNsAssets.SafeInvokeAsync();
            List.ItemClick += (_, args) => itemSelected?.Invoke(availableAssets[args.Position]);
            DeliveryComplaintEnterAssetsController.Create(this);
        }

        public Func<Task> Scan
        {
            set => scan = value;
        }

        public Func<Task> KeyIn
        {
            set
            {
                keyIn = value;
                FindViewById(Resource.Id.complaint_assets_key_in).SetVisibility(value != null);
            }
        }

        public Func<Task> AddNsAssets
        {
            set
            {
                addNsAssets = value;
                FindViewById(Resource.Id.complaint_assets_add_not_scanned).SetVisibility(value != null);
            }
        }

        public List<IEnteredItem> AvailableAssets
        {
            set
            {
                availableAssets = value?.ToList() ?? new List<IEnteredItem>();
                List.Adapter = new ItemWithDetailAdapter(this, availableAssets.Select(a => new ItemWithDetail
                {
                    Item = a.DisplayName,
                    Detail = a.Description
                }).ToList(), null);
            }
        }

        public Action<IEnteredItem> ItemSelected
        {
            set => itemSelected = value;
        }

        public void SelectAssetEntry(IEnteredItem assetEntry)
        {
            List.ClearChoices();
            var index = availableAssets.IndexOf(assetEntry);
            if (index >= 0)
            {
                List.SetItemChecked(index, true);
            }
        }
    }

    /// <summary>
    /// The reason of a delivery complaint, one of the complaint's reasons; Save keeps the complaint.
    /// </summary>
    [Activity]
    public class DeliveryComplaintSelectReasonActivity : BaseSecondaryWorkflowActivity, IDeliveryComplaintSelectReasonAdapter
    {
        private Action<int> itemSelectedAtIndex;

        private ListView List => FindViewById<ListView>(Resource.Id.complaint_reasons);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.delivery_complaint_select_reason);
            FindViewById<TextView>(Resource.Id.complaint_reason_instructions).Text = LocalizableStrings.DeliveryComplaintSelectReasonInstructions;
            List.ItemClick += (_, args) => itemSelectedAtIndex?.Invoke(args.Position);
            DeliveryComplaintSelectReasonController.Create(this);
        }

        public IEnumerable<string> Reasons
        {
            set => List.Adapter = new StringAdapter(this, value?.ToList() ?? new List<string>());
        }

        public Action<int> ItemSelectedAtIndex
        {
            set => itemSelectedAtIndex = value;
        }
    }
}
