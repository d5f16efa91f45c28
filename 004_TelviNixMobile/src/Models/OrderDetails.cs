namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// The header fields of an order shown on the order details screen.
    /// </summary>
    public class OrderDetails
    {
        public string OrderNumber { get; set; }
        public string Customer { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string DeliveryNotes { get; set; }
    }
}
