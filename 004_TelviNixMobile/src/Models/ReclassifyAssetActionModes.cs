namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates the Reclassify Asset Action modes (generic mode identifiers in the enterprise system)
    /// </summary>
    public enum ReclassifyAssetActionModes
    {
        /// <summary>
        /// Offline is the only mode without a server connection.
        /// </summary>
        Offline = 0,
        ConnectedEnterInitializableProductCodes = 1,
        ConnectedGenerateProductCodes = 2,
        ConnectedEnterProuductCodePerAssetFamilyAndCapacity = 3
    }
}
