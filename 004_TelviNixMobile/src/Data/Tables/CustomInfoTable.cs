/*
 * Row mapping for CustomInfo, storing a value for an item id and type id both as text and as a
 * boolean.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("CustomInfo")]
    public class CustomInfoTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int ItemId { get; set; }
        public int TypeId { get; set; }
        public string Value { get; set; }
        public bool BooleanValue { get; set; }
    }
}
