using SQLite;

namespace TelviNix.Mobile.Data.Tables.Reference;

/// <summary>
/// Factor converting a value in unit X into unit Y.
/// </summary>
[Table("UnitOfMeasureConversionFactors")]
public class UnitOfMeasureConversionFactorTable
{
    [PrimaryKey] public int Id { get; set; }
    public string ConverterType { get; set; }
    public int UnitOfMeasureXId { get; set; }
    public int UnitOfMeasureYId { get; set; }
    public decimal? XtoYFactor { get; set; }
}
