namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Asset type within an AssetGroup; IsBulkTank marks types handled as bulk tanks.
    /// </summary>
    public class AssetType
    {
        /// <summary>
        /// Reserved type id, kept as a constant so callers compare against one shared value.
        /// </summary>
        public const int NewAT = 5000000;

        public int Id { get; set; }

        public string Name { get; set; } = null!;

        public int AssetGroupId { get; set; }

        public AssetGroup? AssetGroup { get; set; }

        public bool IsBulkTank { get; set; }

        public string? ItemNumberForBulkFills { get; set; }

        /// <summary>
        /// The name after the group name when the group is known, e.g. "Industrial - 50L".
        /// </summary>
        public string FullName => AssetGroup == null ? Name : $"{AssetGroup.Name} - {Name}";
    }
}
