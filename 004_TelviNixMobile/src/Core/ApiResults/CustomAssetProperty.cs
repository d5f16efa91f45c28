/*
 * Data class pairing a property type's TId with an optional name and value.
 */
namespace TelviNix.Mobile.Core.ApiResults;

public class CustomAssetProperty
{
    public int PropertyTypeTId { get; set; }
    public string? Name { get; set; }
    public string? Value { get; set; }
}
