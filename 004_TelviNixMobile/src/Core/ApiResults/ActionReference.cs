/*
 * Data class pairing a byte-sized TId with an optional name.
 */
namespace TelviNix.Mobile.Core.ApiResults;

public class ActionReference
{
    public byte TId { get; set; }
    public string? Name { get; set; }
}
