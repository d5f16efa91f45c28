using Android.App;
using Android.OS;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// A delivery's order entered by hand: customer, delivery number, trip, purchase order; Done
    /// hands it to the delivery.
    /// </summary>
    [Activity]
    public class DeliveryEnterOrderInfoActivity : BaseModalActivity, IDeliveryEnterOrderInfoAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.delivery_enter_order_info);
            DeliveryEnterOrderInfoController.Create(this, GetData<DeliveryOrderInfo>());
        }

        public IDeliveryInfoComponentAdapter DeliveryInfoComponent => FindViewById<DeliveryInfoComponent>(Resource.Id.delivery_enter_order_info);
    }
}
