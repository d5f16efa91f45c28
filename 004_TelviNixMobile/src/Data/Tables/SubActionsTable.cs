/*
 * Maps rows of the SQLite SubActions table, keyed by Id, with ActionId, Name and SortOrder
 * columns.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("SubActions")]
    public class SubActionsTable {

        [PrimaryKey]
        public int Id { get; set; }
        public int ActionId { get; set; }
        public string Name { get; set; }
        public int SortOrder { get; set; }
    }
}
