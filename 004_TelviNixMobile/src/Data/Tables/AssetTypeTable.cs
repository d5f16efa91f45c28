/*
 * Row mapping for AssetTypes. Each type points to its asset group and carries a bulk-tank flag and
 * an item number string.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("AssetTypes")]
    public class AssetTypeTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
        public int AssetGroupId { get; set; }
        public bool IsBulkTank { get; set; }
        public string ItemNumberForBulkFills { get; set; }
    }
}
