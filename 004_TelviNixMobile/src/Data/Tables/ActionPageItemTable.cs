/*
 * Row mapping for the ActionPageItems table, linking an action id to a page id at a page position.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("ActionPageItems")]
    public class ActionPageItemTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int PageId { get; set; }
        public int ActionId { get; set; }
        public int PagePosition { get; set; }
    }
}
