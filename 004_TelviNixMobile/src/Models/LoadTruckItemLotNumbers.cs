using System.Collections.Generic;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Used to store multiple lotnumbers and qty for an item, usually returned from the LoadTruckItem process.
    /// </summary>
    public class LoadTruckItemLotNumbers
    {
        public int ProductCode { get; set; }
        /// <summary>
        /// Each entry pairs a lot number with its quantity, so one product can be split across
        /// several lots.
        /// </summary>
        public List<LotNumberWithQuantity> LotQuantities {get;set;}
        public bool IsHardGood { get; set; }
    }
}
