using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference;

/// <summary>
/// A named group of sub-actions.
/// </summary>
[Table("SubActionGroups")]
public class SubActionGroupTable
{
    [PrimaryKey] public int Id { get; set; }
    public string Name { get; set; }
}
