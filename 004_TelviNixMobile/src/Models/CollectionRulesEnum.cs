namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates the different options for collection rules
    /// </summary>
    public enum CollectionRulesEnum
    {
        /// <summary>
        /// Do not collect asset custom property
        /// </summary>
        DoNotCollect = 0,

        /// <summary>
        /// Collect asset custom property with validation
        /// </summary>
        Collect = 1,

        /// <summary>
        /// Collect asset custom property without validation
        /// </summary>
        CollectWithoutValidation = 2,

        /// <summary>
        /// Searches a much broader and deeper list of collection rules by AssetFamily
        /// </summary>
        SettingPerAssetFamily = 3
    }
}
