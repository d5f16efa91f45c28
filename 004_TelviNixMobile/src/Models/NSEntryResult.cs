namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Outcome of entering a not-scanned asset: the entry, or an error message.
    /// </summary>
    public class NSEntryResult : ItemEntryResult
    {
        public NSEntryResult(NotScannedAssetEntry notScannedAsset)
        {
            NSAsset = notScannedAsset;
        }

        public NSEntryResult(string errorMessage, bool success) : base(errorMessage, success)
        {
        }

        public NotScannedAssetEntry NSAsset { get; set; }
    }
}
