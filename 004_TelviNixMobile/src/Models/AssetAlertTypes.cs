namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Represents differing messages that can appear in the bottom bar when working with Asset lists.
    /// </summary>
    public enum AssetAlertTypes
    {
        /// <summary>
        /// Each value selects one message shown in the bottom bar of an asset list.
        /// </summary>
        AssetNotes = 0,
        EmptySerialNumber = 1,
        PastRetestDate = 2,
        EmptyDeliveries = 3,
        InconsistentFill = 4
    }
}
