using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// What a delivery is for when no order is chosen from a trip: the customer, truck and trip rows,
    /// the delivery number (typed, scanned, or fixed), the purchase order and notes.
    /// </summary>
    public class DeliveryInfoComponent : LinearLayout, IDeliveryInfoComponentAdapter
    {
        private readonly BaseActivity activity;
        private Input<ScannedItem> orderNumberInput;
        private Action<string, bool> validateOrderNumber;
        private Action<bool> showPricesChanged;
        private Func<Task> scan;
        private bool updating;

        public DeliveryInfoComponent(Context context) : this(context, null)
        {
        }

        public DeliveryInfoComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            activity = context.CastAs<BaseActivity>();
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.delivery_info_component, this, true);
            OrderNumberField.Hint = LocalizableStrings.LabelDeliveryNumber;
            FindViewById<EditText>(Resource.Id.delivery_info_purchase_order).Hint = LocalizableStrings.LabelPurchaseOrder;
            FindViewById<EditText>(Resource.Id.delivery_info_notes).Hint = LocalizableStrings.LabelNotes;
            OrderNumberField.TextChanged += (_, _) =>
            {
                if (!updating && orderNumberInput != null)
                {
                    orderNumberInput.AfterValueChanged(OrderNumberField.Text.HasValue() ? ScannedItem.WithTag(OrderNumberField.Text) : null);
                    validateOrderNumber?.Invoke(OrderNumberField.Text, false);
                }
            };
            FindViewById<CheckBox>(Resource.Id.delivery_info_show_prices).CheckedChange += (_, args) =>
            {
                if (!updating)
                {
                    showPricesChanged?.Invoke(args.IsChecked);
                }
            };
            var scanButton = FindViewById<Button>(Resource.Id.delivery_info_scan);
            scanButton.Text = LocalizableStrings.LabelScan;
            scanButton.Click += async (_, _) => await scan.SafeInvokeAsync();
        }

        private EditText OrderNumberField => FindViewById<EditText>(Resource.Id.delivery_info_order_number);

        public ISearchableRowComponentAdapter TruckSearch => FindViewById<SearchableRowComponent>(Resource.Id.delivery_info_truck);

        public ISearchableRowComponentAdapter CustomerSearch => FindViewById<SearchableRowComponent>(Resource.Id.delivery_info_customer);

        public ISearchableRowComponentAdapter TripSearch => FindViewById<SearchableRowComponent>(Resource.Id.delivery_info_trip);

        /// <summary>
        /// The number is typed here; a scanned or set number shows in the field.
        /// </summary>
        public Input<ScannedItem> OrderNumberInput
        {
            set
            {
                orderNumberInput = value;
                OrderNumberField.SetVisibility(true);
                FindViewById(Resource.Id.delivery_info_order_number_text).SetVisibility(false);
                value.SetTextOnView = item => activity.RunOnUiThread(() => ShowOrderNumber(item));
                ShowOrderNumber(value.Value);
            }
        }

        private void ShowOrderNumber(ScannedItem item)
        {
            updating = true;
            OrderNumberField.Text = item.TagValueOrDefault();
            updating = false;
        }

        /// <summary>
        /// A number that can't be changed is shown as text.
        /// </summary>
        public string OrderNumber
        {
            set
            {
                OrderNumberField.SetVisibility(false);
                FindViewById<TextView>(Resource.Id.delivery_info_order_number_text).SetTextAndVisibility($"{LocalizableStrings.LabelDeliveryNumber}: {value}");
            }
        }

        public Input<string> PurchaseOrderInput
        {
            set => activity.BindInput(FindViewById<EditText>(Resource.Id.delivery_info_purchase_order), value);
        }

        public Input<string> NotesInput
        {
            set => activity.BindInput(FindViewById<EditText>(Resource.Id.delivery_info_notes), value);
        }

        public Func<Task> Scan
        {
            set => scan = value;
        }

        public bool ShowTruck
        {
            set => FindViewById(Resource.Id.delivery_info_truck).SetVisibility(value);
        }

        public bool ShowTrip
        {
            set => FindViewById(Resource.Id.delivery_info_trip).SetVisibility(value);
        }

        public Action<string, bool> ValidateOrderNumber
        {
            set => validateOrderNumber = value;
        }

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.delivery_info_warning).SetTextAndVisibility(value);
        }

        public bool OrderNumberRequired
        {
            set => FindViewById(Resource.Id.delivery_info_order_number_required).SetVisibility(value);
        }

        public bool IsShowPricesCheckBoxVisible
        {
            set => FindViewById(Resource.Id.delivery_info_show_prices).SetVisibility(value);
        }

        public bool ShowPrices
        {
            set
            {
                updating = true;
                FindViewById<CheckBox>(Resource.Id.delivery_info_show_prices).Checked = value;
                updating = false;
            }
        }

        public Action<bool> ShowPricesChanged
        {
            set => showPricesChanged = value;
        }
    }
}
