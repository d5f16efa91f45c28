using System;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A lot that has labels to print, with its asset and printed label counts.
    /// </summary>
    public class PrintableLot
    {
        public string LotNumber { get; set; }
        public DateTime CreatedDate { get; set; }
        public AssetFamily AssetFamily { get; set; }
        public Rack Rack { get; set; }
        public bool IsRampLot { get; set; }
        public int AssetQuantity { get; set; }
        public int PrintedLabelQuantity { get; set; }

        /// <summary>
        /// Labels not printed yet; never below zero.
        /// </summary>
        public int RemainingLabelQuantity => Math.Max(AssetQuantity - PrintedLabelQuantity, 0);
    }
}
