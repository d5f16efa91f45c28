/*
 * Row mapping for OriginalOwners: an id and a name.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("OriginalOwners")]
    public class OriginalOwnerTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
