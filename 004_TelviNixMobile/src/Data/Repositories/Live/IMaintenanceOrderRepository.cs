/*
 * Reads maintenance orders, their line items and trips by order id, order number or trip number;
 * MarkOrderAsCompleted is its one write.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live;

public interface IMaintenanceOrderRepository
{
    IEnumerable<OrderLineItem> GetLineItemsFor(int orderId);
    IEnumerable<OrderTrip> GetAllTrips();
    List<MaintenanceOrder> GetMaintenanceOrdersByTripNumber(string tripNumber);
    MaintenanceOrder GetOrderByOrderNumber(string orderNumber);
    OrderTrip GetTripByTripNumber(string tripNumber);
    void MarkOrderAsCompleted(int orderId);
}
