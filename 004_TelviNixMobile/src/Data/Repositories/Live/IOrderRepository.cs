/*
 * Reads orders and their line items, with three flags choosing which item kinds to include, and
 * marks orders delivered.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live;

public interface IOrderRepository
{
    void MarkOrderAsDelivered(int orderId);
    List<OrderLineItem> GetLineItemsFor(int orderId, bool getHardGoods, bool getOrderCharges, bool getServiceItems);
    Order Get(int orderId);
}
