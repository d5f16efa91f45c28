/*
 * Shipment carrier record: name, tracking number, optional freight charge and invoice number.
 */
namespace TelviNix.Mobile.Models
{
    public class Carrier
    {
        public int Id { get; set; }
        public string CarrierName { get; set; }
        public string TrackingNumber { get; set; }
        public decimal? FreightCharge { get; set; }
        public string CarrierInvoiceNumber { get; set; }
    }
}
