/*
 * Data class holding a rental class's TId, MId and optional name.
 */
namespace TelviNix.Mobile.Core.ApiResults;

public class RentalClassReference
{
    public int TId { get; set; }
    public string? MId { get; set; }
    public string? Name { get; set; }
}
