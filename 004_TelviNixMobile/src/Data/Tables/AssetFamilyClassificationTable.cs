/*
 * Row mapping for AssetFamilyClassifications. Each row joins an asset family id to a category,
 * group, type and product code id.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("AssetFamilyClassifications")]
    public class AssetFamilyClassificationTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int AssetFamilyId { get; set; }
        public int AssetCatId { get; set; }
        public int AssetGroupId { get; set; }
        public int AssetTypeId { get; set; }
        public int ProductCodeId { get; set; }
    }
}
