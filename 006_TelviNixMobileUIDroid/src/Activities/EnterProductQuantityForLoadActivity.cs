using Android.App;
using Android.OS;
using Android.Text;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The quantity of a product for a load (Add by product, or a load's line), shipped and returned, typed or counted
    /// up and down, with what was ordered.
    /// </summary>
    [Activity]
    public class EnterProductQuantityForLoadActivity : BaseSecondaryWorkflowActivity, IEnterProductQuantityForLoadAdapter
    {
        private readonly Dictionary<int, Action> counters = new Dictionary<int, Action>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.enter_product_quantity_for_load);
            FindViewById<TextView>(Resource.Id.load_quantity_ship_label).Text = LocalizableStrings.ModeShip;
            FindViewById<TextView>(Resource.Id.load_quantity_return_label).Text = LocalizableStrings.ModeReturn;
            foreach (var id in new[] { Resource.Id.load_quantity_ship_increment, Resource.Id.load_quantity_ship_decrement, Resource.Id.load_quantity_return_increment, Resource.Id.load_quantity_return_decrement })
            {
                FindViewById<Button>(id).Click += (_, _) => counters.GetValueOrDefault(id)?.Invoke();
            }

            EnterProductQuantityForLoadController.Create(this);
        }

        private void SetText(int id, string text) => FindViewById<TextView>(id).SetTextAndVisibility(text);

        public string WarningMessage { set => SetText(Resource.Id.load_quantity_warning, value); }

        public string ItemName { set => SetText(Resource.Id.load_quantity_item_name, value); }

        public string ItemDescription { set => SetText(Resource.Id.load_quantity_item_description, value); }

        public string OrderedLabel { set => SetText(Resource.Id.load_quantity_ordered_label, value); }

        public int MaxLength
        {
            set
            {
                foreach (var id in new[] { Resource.Id.load_quantity_ship, Resource.Id.load_quantity_return })
                {
                    FindViewById<EditText>(id).SetFilters(new IInputFilter[] { new InputFilterLengthFilter(value) });
                }
            }
        }

        public string OrderedShipQuantity { set => SetText(Resource.Id.load_quantity_ordered, value); }

        public Input<string> ActualShipQuantity { set => BindInput(FindViewById<EditText>(Resource.Id.load_quantity_ship), value); }

        public Input<string> ActualReturnQuantity { set => BindInput(FindViewById<EditText>(Resource.Id.load_quantity_return), value); }

        public Action IncrementShip { set => counters[Resource.Id.load_quantity_ship_increment] = value; }

        public Action DecrementShip { set => counters[Resource.Id.load_quantity_ship_decrement] = value; }

        public Action IncrementReturn { set => counters[Resource.Id.load_quantity_return_increment] = value; }

        public Action DecrementReturn { set => counters[Resource.Id.load_quantity_return_decrement] = value; }

        public string Instruction { set => SetText(Resource.Id.load_quantity_instruction, value); }

        public void HideOrderInfo() => FindViewById(Resource.Id.load_quantity_order).SetVisibility(false);

        public void HideReturnInfo() => FindViewById(Resource.Id.load_quantity_return_row).SetVisibility(false);
    }
}
