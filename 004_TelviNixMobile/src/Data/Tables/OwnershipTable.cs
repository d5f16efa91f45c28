/*
 * Row mapping for Ownerships: a named ownership with a default flag and an ownership type id.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables
{
    [Table("Ownerships")]
    public class OwnershipTable
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsDefault { get; set; }
        public int OwnershipTypeId { get; set; }
    }
}
