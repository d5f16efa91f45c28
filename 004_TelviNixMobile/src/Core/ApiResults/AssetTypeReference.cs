/*
 * Data class holding an asset type's TId, MId and optional name.
 */
namespace TelviNix.Mobile.Core.ApiResults;

public class AssetTypeReference
{
    public int TId { get; set; }
    public string? MId { get; set; }
    public string? Name { get; set; }
}
