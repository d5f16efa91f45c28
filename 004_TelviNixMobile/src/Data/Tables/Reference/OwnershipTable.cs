/*
 * Maps the Ownerships SQLite table, where each row is a named ownership with its type id and an
 * IsDefault flag.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("Ownerships")]
public class OwnershipTable
{
    [PrimaryKey] public int Id { get; set; }

    public string Name { get; set; }
    public bool IsDefault { get; set; }
    public int OwnershipTypeId { get; set; }
}
