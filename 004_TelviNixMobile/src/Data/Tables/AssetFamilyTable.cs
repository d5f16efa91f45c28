/*
 * Row mapping for the AssetFamilies table, holding per-family flags, descriptive text and two
 * template override strings for empty product codes.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("AssetFamilies")]
    public class AssetFamilyTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsLiquid { get; set; }
        public string InitializationCode { get; set; }
        public string EmptyProductCodeTemplateOverride { get; set; }
        public string Description { get; set; }
        public string EmptyBundleProductCodeTemplateOverride { get; set; }
        public bool IsFullyTracked { get; set; }
        /// <summary>
        /// Unlike the override strings, this is non-nullable, so every row holds a collection id
        /// value.
        /// </summary>
        public int AssetFamilyCollectionId { get; set; }
    }
}
