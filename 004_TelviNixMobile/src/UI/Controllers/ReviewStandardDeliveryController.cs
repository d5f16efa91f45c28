/*
 * Fills the summary of the standard delivery selected in the shared recent-deliveries action with
 * its order number, holder id, return count and purchase order. Ship details appear only when the
 * delivery can ship.
 */
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Models;
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers
{
    public class ReviewStandardDeliveryController : BaseActionController<IReviewStandardDeliveryAdapter, RecentDeliveriesAction, ReviewStandardDeliveryController>
    {
        public ReviewStandardDeliveryController(IReviewStandardDeliveryAdapter adapter) : base(adapter)
        {
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            var delivery = Action.SelectedDelivery;

            // With no selected delivery, the adapter keeps whatever base initialization left in
            // place.
            if (delivery == null)
                return;

            Adapter.SummaryComponent.OrderNumber = delivery.ControlStr;
            Adapter.SummaryComponent.CustomerMId = delivery.Holder.MId;
            Adapter.SummaryComponent.ShowShips = delivery.CanShip;
            Adapter.SummaryComponent.ReturnCount = delivery.ReturnCountString;

            Adapter.PurchaseOrder = delivery.PurchaseOrder;

            // The ship count is set only when ShowShips is true.
            if (delivery.CanShip)
            {
                Adapter.SummaryComponent.ShipCount = delivery.ShipCountString;
            }
        }
    }
}
