/*
 * Row mapping for the AssetCategories table: an id and a name.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("AssetCategories")]
    public class AssetCategoryTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
