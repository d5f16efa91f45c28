using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Stripped-down LoadedLineItem model used for populating truck amend records. 
    /// Stripped down from existing LoadedLineItem models used for returns, because we 
    /// don't store the amended items down in local storage.  Only the properties
    /// that the DTO specifies for the call are included.
    /// </summary>
    public class TruckLoadAmendLineItem
    {
        public TruckLoadAmendLineItem()
        {
        }

        public bool IsHardGood { get; set; }
        public int ProductCodeId { get; set; }
        public string ProductCodeDescription { get; set; }
        public string ProductCodeName { get; set; }
        public decimal QuantityOnTruck { get; set; }
    }
}
