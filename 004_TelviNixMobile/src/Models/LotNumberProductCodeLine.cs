/*
 * A lot number with the quantity assigned to it, held as a decimal.
 */
namespace TelviNix.Mobile.Models
{
    public class LotNumberProductCodeLine
    {
        public decimal AssignedQuantity { get; set; }
        
        public string LotNumber { get; set; }
    }
}
