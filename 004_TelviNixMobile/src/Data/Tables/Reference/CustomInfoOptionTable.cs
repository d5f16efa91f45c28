/*
 * Maps the CustomInfoOptions SQLite table, where each row is one option of a custom info type with
 * its shown text and stored value.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("CustomInfoOptions")]
public class CustomInfoOptionTable
{
    [PrimaryKey] public int Id { get; set; }

    public int TypeId { get; set; }
    public string DisplayName { get; set; }
    public string ValueToStore { get; set; }
}
