/*
 * Pairs an order item owner flag with a quantity; the constructor sets both, but the properties
 * stay publicly settable.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Models
{
    public class OwnerFlagQuantity
    {
        public OrderItemOwnerFlag OrderItemOwnerFlag { get; set; }
        public int Quantity { get; set; }

        public OwnerFlagQuantity(OrderItemOwnerFlag orderItemOwnerFlag, int quantity)
        {
            OrderItemOwnerFlag = orderItemOwnerFlag;
            Quantity = quantity;
        }
    }
}
