/*
 * Data class holding a product code's TId, MId and optional name.
 */
namespace TelviNix.Mobile.Core.ApiResults;

public class ProductCodeReference
{
    public int TId { get; set; }
    public string? MId { get; set; }
    public string? Name { get; set; }
}
