using SQLite;

namespace TelviNix.Mobile.Data.Tables.Live;

/// <summary>
/// The electronic guide number received for an asset on a trip of a truck.
/// </summary>
[Table("ElectronicGuideNumbers")]
public class ElectronicGuideNumbersTable
{
    [PrimaryKey, AutoIncrement] public int Id { get; set; }
    public int AssetId { get; set; }
    public string TripNumber { get; set; }
    public int TruckId { get; set; }
    public string Value { get; set; }
}
