using Android.App;
using Android.OS;
using Android.Text;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The quantities shipped and returned of a not scanned or hard good line of a delivery, typed or
    /// counted up and down, with the line's product code and unit price where they may change.
    /// </summary>
    [Activity]
    public class DeliveryEnterQuantityActivity : BaseSecondaryWorkflowActivity, IDeliveryEnterQuantityAdapter
    {
        private readonly Dictionary<int, Action> counters = new Dictionary<int, Action>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.delivery_enter_quantity);
            foreach (var id in new[] { Resource.Id.quantity_ship_increment, Resource.Id.quantity_ship_decrement, Resource.Id.quantity_return_increment, Resource.Id.quantity_return_decrement })
            {
                FindViewById<Button>(id).Click += (_, _) => counters.GetValueOrDefault(id)?.Invoke();
            }

            DeliveryEnterQuantityController.Create(this);
        }

        private void SetText(int id, string text) => FindViewById<TextView>(id).SetTextAndVisibility(text);

        public string WarningMessage
        {
            set => SetText(Resource.Id.quantity_warning, value);
        }

        public string ItemName
        {
            set => SetText(Resource.Id.quantity_item_name, value);
        }

        public string ItemDescription
        {
            set => SetText(Resource.Id.quantity_item_description, value);
        }

        public string ItemComments
        {
            set => SetText(Resource.Id.quantity_item_comments, value);
        }

        public string BillingCode
        {
            set => SetText(Resource.Id.quantity_billing_code, value);
        }

        public int MaxShipLength
        {
            set => FindViewById<EditText>(Resource.Id.quantity_ship).SetFilters(new IInputFilter[] { new InputFilterLengthFilter(value) });
        }

        public int MaxReturnLength
        {
            set => FindViewById<EditText>(Resource.Id.quantity_return).SetFilters(new IInputFilter[] { new InputFilterLengthFilter(value) });
        }

        public string OrderedShipQuantity
        {
            set => SetText(Resource.Id.quantity_ordered_ship, value);
        }

        public string OrderedReturnQuantity
        {
            set => SetText(Resource.Id.quantity_ordered_return, value);
        }

        public Input<string> ActualShipQuantity
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.quantity_ship), value);
        }

        public Input<string> ActualReturnQuantity
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.quantity_return), value);
        }

        public Action IncrementShip
        {
            set => counters[Resource.Id.quantity_ship_increment] = value;
        }

        public Action DecrementShip
        {
            set => counters[Resource.Id.quantity_ship_decrement] = value;
        }

        public Action IncrementReturn
        {
            set => counters[Resource.Id.quantity_return_increment] = value;
        }

        public Action DecrementReturn
        {
            set => counters[Resource.Id.quantity_return_decrement] = value;
        }

        public bool ShowPrimary
        {
            set => FindViewById(Resource.Id.quantity_primary).SetVisibility(value);
        }

        public bool ShowSecondary
        {
            set => FindViewById(Resource.Id.quantity_secondary).SetVisibility(value);
        }

        public bool EnablePrimary
        {
            set
            {
                FindViewById(Resource.Id.quantity_ship).Enabled = value;
                FindViewById(Resource.Id.quantity_ship_increment).Enabled = value;
                FindViewById(Resource.Id.quantity_ship_decrement).Enabled = value;
            }
        }

        public bool EnableSecondary
        {
            set
            {
                FindViewById(Resource.Id.quantity_return).Enabled = value;
                FindViewById(Resource.Id.quantity_return_increment).Enabled = value;
                FindViewById(Resource.Id.quantity_return_decrement).Enabled = value;
            }
        }

        public bool ShowProductCodeSearch
        {
            set => FindViewById(Resource.Id.quantity_product_code).SetVisibility(value);
        }

        public string Instruction
        {
            set => SetText(Resource.Id.quantity_instruction, value);
        }

        public string ProductCodeMessage
        {
            set => SetText(Resource.Id.quantity_product_code_message, value);
        }

        public ISearchableRowComponentAdapter ProductCodeSearchRowComponent => FindViewById<SearchableRowComponent>(Resource.Id.quantity_product_code);

        public bool EnablePriceAdjustment
        {
            set => FindViewById(Resource.Id.quantity_unit_price).SetVisibility(value);
        }

        public IOverrideUnitPriceComponentAdapter OverrideUnitPriceComponentAdapter => FindViewById<OverrideUnitPriceComponent>(Resource.Id.quantity_unit_price);
    }
}
