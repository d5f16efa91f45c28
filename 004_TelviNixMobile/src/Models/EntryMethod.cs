namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Tracks how the Lot or Track # was entered.
    /// </summary>
    public enum EntryMethod
    {
        /// <summary>
        /// 0 is Manual, so an unset value reads as manually entered.
        /// </summary>
        Manual = 0,
        Scanned = 1
    }
}
