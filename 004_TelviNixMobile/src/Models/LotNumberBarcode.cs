/*
 * Pairs a lot number with a barcode and an optional quantity.
 */
namespace TelviNix.Mobile.Models
{
    public class LotNumberBarcode
    {
        public string LotNumber { get; set; }
        public string Barcode { get; set; }
        public decimal? Quantity { get; set; }
    }
}
