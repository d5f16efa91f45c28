namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Compares what type of Asset scanning that the user is doing.
    /// </summary>
    public enum AssetEntryType
    {
        /// <summary>
        /// Says whether the scan reads the asset tag or the serial number.
        /// </summary>
        Tag = 0,
        SerialNumber = 1
    }
}
