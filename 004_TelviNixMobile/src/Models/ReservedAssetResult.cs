namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// An asset reserved for an order, with its product code.
    /// </summary>
    public class ReservedAssetResult
    {
        public int AssetId { get; set; }
        public string TrackNum { get; set; }
        public string CrossRef { get; set; }
        public int ProductCodeId { get; set; }
        public string ProductCodeName { get; set; }
        public string ProductCodeDescription { get; set; }
    }
}
