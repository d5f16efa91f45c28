/*
 * Maps the CustomInfo SQLite table, where each row holds one item's value for one custom info
 * type.
 */
using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("CustomInfo")]
public class CustomInfoTable
{
    [PrimaryKey] public int Id { get; set; }

    public int ItemId { get; set; }
    public int TypeId { get; set; }
    public string Value { get; set; }
    public bool BooleanValue { get; set; }
}
