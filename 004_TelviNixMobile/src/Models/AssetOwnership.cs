namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Represents the PreEntered ownership options to use for Asset entries.
    /// </summary>
    public enum AssetOwnership
    {
        /// <summary>
        /// Unknown is 0, so a default value means no ownership was entered before.
        /// </summary>
        Unknown = 0,
        CompanyOwned = 1,
        CustomerOwned = 2
    }
}
