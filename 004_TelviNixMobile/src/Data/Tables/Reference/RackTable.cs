using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference;

/// <summary>
/// A fill rack with its maximum pressure in UnitOfMeasureId.
/// </summary>
[Table("Racks")]
public class RackTable
{
    [PrimaryKey] public int Id { get; set; }
    public string Name { get; set; }
    public decimal MaxPressure { get; set; }
    public int? UnitOfMeasureId { get; set; }
}
