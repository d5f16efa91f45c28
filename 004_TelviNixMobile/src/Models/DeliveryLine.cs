/*
 * Expected ship and return quantities and the ordered quantity for one product code and owner on a
 * delivery.
 */
namespace TelviNix.Mobile.Models
{
    public class DeliveryLine
    {
        public ProductCode ProductCode { get; set; }
        public Owner Owner { get; set; }
        public int OrderQuantity { get; set; }
        public int ShipQuantityExpected { get; set; }
        public int ReturnQuantityExpected { get; set; }
    }
}
