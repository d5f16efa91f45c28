namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Additional mode-identifiers that the Difference Reason Code scanning should consider when looking up applicable codes
    /// </summary>
    public enum DifferenceReasonCodeType
    {
        /// <summary>
        /// The values start at 1, so 0 is not a valid code type.
        /// </summary>
        Delivery = 1,
        SortTrip = 2,
        BranchTransfer = 3
    }
}
