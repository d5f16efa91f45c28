/*
 * Row mapping for AssetGroups; each group names its parent asset category by id.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("AssetGroups")]
    public class AssetGroupTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
        public int AssetCategoryId { get; set; }
    }
}
