namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates the Asset Statuses that can appear in the MOBILE system.
    /// </summary>
    public enum AssetStatus
    {
        /// <summary>
        /// The numeric values must match the status values kept in storage.
        /// </summary>
        Active = 0,
        Lost = 1,
        Retired = 2,
        Junk = 3
    }
}
