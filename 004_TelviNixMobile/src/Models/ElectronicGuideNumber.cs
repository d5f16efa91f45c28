/*
 * Data holder tying a value string to trip, asset and truck identifiers.
 */
namespace TelviNix.Mobile.Models;

public class ElectronicGuideNumber
{
    public string Value { get; set; }
    public string TripNumber { get; set; }
    public int AssetId { get; set; }
    public int TruckId { get; set; }
}
