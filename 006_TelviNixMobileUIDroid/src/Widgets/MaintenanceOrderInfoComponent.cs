using Android.Content;
using Android.Util;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// A work order entered by hand: the delivery's order info rows (customer, truck, trip, number,
    /// purchase order, notes, show prices) with the work order number in place of the delivery's.
    /// </summary>
    public class MaintenanceOrderInfoComponent : DeliveryInfoComponent, IMaintenanceOrderInfoComponentAdapter
    {
        public MaintenanceOrderInfoComponent(Context context) : this(context, null)
        {
        }

        public MaintenanceOrderInfoComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            FindViewById<EditText>(Resource.Id.delivery_info_order_number).Hint = LocalizableStrings.LabelMaintenanceOrderNumber;
        }

        public Input<ScannedItem> WorkOrderNumberInput { set => OrderNumberInput = value; }

        public string WorkOrderNumber { set => OrderNumber = value; }

        public Action<string, bool> ValidateWorkOrderNumber { set => ValidateOrderNumber = value; }

        public bool WorkOrderNumberRequired { set => OrderNumberRequired = value; }
    }
}
