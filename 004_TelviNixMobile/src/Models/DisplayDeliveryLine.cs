/*
 * One delivery line as shown on screen, with actual and expected ship and return counts.
 */
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    public class DisplayDeliveryLine
    {
        public ProductCode ProductCode { get; set; }
        public string OwnerFlag { get; set; }
        public int ShipQuantityActual { get; set; }
        public int ShipQuantityExpected { get; set; }
        public int ReturnQuantityActual { get; set; }
        public int ReturnQuantityExpected { get; set; }
        /// <summary>
        /// Formatted as actual over expected. For example, 3 shipped of 5 expected gives "3/5", and
        /// return quantities follow the same pattern.
        /// </summary>
        public string ShipQuantities => "{0}/{1}".FormatUsing(ShipQuantityActual, ShipQuantityExpected);
        public string ReturnQuantities => "{0}/{1}".FormatUsing(ReturnQuantityActual, ReturnQuantityExpected);
    }
}
