namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// How is the user selecting a new Lot Number?
    /// </summary>
    public enum LotSelectionMethods
    {
        /// <summary>
        /// Says whether a new lot is picked by scanning an asset or from a list.
        /// </summary>
        FromAssetScan = 0,
        FromList = 1
    }
}
