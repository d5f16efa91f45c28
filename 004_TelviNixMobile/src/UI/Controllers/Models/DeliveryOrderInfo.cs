/*
 * Bundles a delivery's order, holder, purchase order number and trip number, with flags for
 * whether the holder and order number were keyed in.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Models
{
    public class DeliveryOrderInfo
    {
        public Order Order { get; set; }
        public Holder Holder { get; set; }
        public bool IsHolderKeyedIn { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public bool IsOrderNumberKeyedIn { get; set; }
        public string TripNumber { get; set; }
    }
}
