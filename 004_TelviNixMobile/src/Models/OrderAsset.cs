namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// An asset reserved for an order, known by id, track number and cross reference.
    /// </summary>
    public class OrderAsset
    {
        public int Id { get; set; }
        public int OrderId { get; set; }
        public int AssetId { get; set; }
        public string TrackNum { get; set; }
        public string CrossRef { get; set; }
        public int ProductCodeId { get; set; }
    }
}
