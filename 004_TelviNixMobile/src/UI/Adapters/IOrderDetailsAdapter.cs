/*
 * Modal that displays the order number, customer, purchase order number and delivery notes.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IOrderDetailsAdapter : IModalAdapter
{
    string? OrderNumber { set; }
    string? Customer { set; }
    string? PurchaseOrderNumber { set; }
    string? DeliveryNotes { set; }
}
