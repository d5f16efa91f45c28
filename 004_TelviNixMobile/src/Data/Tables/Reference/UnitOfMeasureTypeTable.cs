using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference;

/// <summary>
/// A kind of measurement with the unit its conversion factors refer to.
/// </summary>
[Table("UnitOfMeasureTypes")]
public class UnitOfMeasureTypeTable
{
    [PrimaryKey] public int Id { get; set; }
    public string Name { get; set; }
    public int ReferenceUnitOfMeasureId { get; set; }
}
