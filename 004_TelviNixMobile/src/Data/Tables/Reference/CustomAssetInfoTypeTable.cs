/*
 * Maps the CustomAssetInfoTypes SQLite table, where each row defines one custom asset info field
 * with its data type, format and sort order.
 */
using SQLite;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.Data.Tables.Reference;

[Table("CustomAssetInfoTypes")]
public class CustomAssetInfoTypeTable
{
    [PrimaryKey] public int Id { get; set; }

    public int DataType { get; set; }
    public string Name { get; set; }
    public string FormatString { get; set; }
    public bool IsCopiedForwardOnNextAsset { get; set; }
    /// <summary>
    /// This column is nullable, so a type may have no unit of measure type.
    /// </summary>
    public int? UnitOfMeasureTypeId { get; set; }
    public string BooleanOptionNames { get; set; }
    public int SortOrder { get; set; }
}
