namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// How many assets of a product code are at a location (or customer), and for how long.
    /// </summary>
    public class InventorySummaryResult
    {
        public int LocationId { get; set; }
        public string LocationStr { get; set; }
        public string LocationName { get; set; }
        public int ProductCodeId { get; set; }
        public string ProductCodeName { get; set; }
        public int? HolderId { get; set; }
        public string DisplayName { get; set; }
        public int Quantity { get; set; }
        public int DaysAtLocation { get; set; }
    }

    /// <summary>
    /// One asset of a product code at a location.
    /// </summary>
    public class InventoryDetailResult
    {
        public int AssetId { get; set; }
        public int LocationId { get; set; }
        public int ProductCodeId { get; set; }
        public string Barcode { get; set; }
        public string Serial { get; set; }
        public string UseState { get; set; }
        public int DaysAtLocation { get; set; }
    }
}
