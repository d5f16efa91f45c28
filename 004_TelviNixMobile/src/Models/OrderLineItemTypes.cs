namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates the possible Order Line Item Types that are represented by some of the OrderLineItem-derived objects.
    /// </summary>
    public enum OrderLineItemTypes
    {
        /// <summary>
        /// Unknown is 4, not 0, so a default value reads as Asset.
        /// </summary>
        Asset = 0,
        HardGood = 1,
        Charge = 2,
        ServiceItem = 3,
        Unknown = 4
    }
}
