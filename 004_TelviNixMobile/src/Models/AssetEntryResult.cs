namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// The earlier name of ItemEntryResult, kept for the asset lookups that still return it.
    /// </summary>
    public class AssetEntryResult : ItemEntryResult
    {
        public AssetEntryResult()
        {
        }

        public AssetEntryResult(AssetEntry asset) : base(asset)
        {
        }

        public AssetEntryResult(string errorMessage) : base(errorMessage, false)
        {
        }

        /// <summary>
        /// An unknown asset built from the entered tag and serial number.
        /// </summary>
        public static AssetEntryResult FromInput(Tag tag, string serialNumber)
        {
            return new AssetEntryResult(CreateAssetFromInput(tag, serialNumber, false));
        }
    }
}
