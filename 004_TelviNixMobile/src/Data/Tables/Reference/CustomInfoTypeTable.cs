/*
 * Maps the CustomInfoTypes SQLite table, where each row defines a custom info field with its data
 * type, name, format string, boolean option names and category.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("CustomInfoTypes")]
public class CustomInfoTypeTable
{
    [PrimaryKey] public int Id { get; set; }

    public int DataType { get; set; }
    public string Name { get; set; }
    public string FormatString { get; set; }
    public string BooleanOptionNames { get; set; }
    public int CategoryId { get; set; }
}
