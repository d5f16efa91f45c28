/*
 * Row mapping for the ActionPages table: a page id with its localized name and page number.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("ActionPages")]
    public class ActionPageTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string LocalizedName { get; set; }
        public int PageNumber { get; set; }
    }
}
