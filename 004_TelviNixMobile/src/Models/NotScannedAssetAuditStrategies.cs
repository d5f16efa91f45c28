namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates the different strategies available in the NSA Auditing tree
    /// </summary>
    public enum NotScannedAssetAuditStrategies
    {
        /// <summary>
        /// Says which assets are included in the not-scanned asset audit.
        /// </summary>
        None = 0,
        All = 1,
        AllExceptFullyTrackedAssetFamilies = 2
    }
}
