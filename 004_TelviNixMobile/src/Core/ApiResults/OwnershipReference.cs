/*
 * Data class holding an ownership's TId, MId and optional name.
 */
namespace TelviNix.Mobile.Core.ApiResults;

public class OwnershipReference
{
    public int TId { get; set; }
    public string? MId { get; set; }
    public string? Name { get; set; }
}
