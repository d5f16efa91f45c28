/*
 * Maps the OriginalOwners SQLite table, where each row holds an owner name keyed by Id.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("OriginalOwners")]
public class OriginalOwnerTable
{
    [PrimaryKey] public int Id { get; set; }

    public string Name { get; set; }
}
