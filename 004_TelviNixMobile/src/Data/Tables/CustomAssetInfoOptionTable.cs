/*
 * Row mapping for CustomAssetInfoOptions: a choice under a type id with a display name, a value to
 * store and a sort order.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("CustomAssetInfoOptions")]
    public class CustomAssetInfoOptionTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int TypeId { get; set; }
        public string DisplayName { get; set; }
        public string ValueToStore { get; set; }
        public int SortOrder { get; set; }
    }
}
