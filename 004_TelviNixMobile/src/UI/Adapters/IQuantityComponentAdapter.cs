/*
 * Quantity component with a label, a suffix, a bound quantity input, step callbacks and a maximum
 * input length.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IQuantityComponentAdapter
{
    string? Label { set; }
    string? Suffix { set; }
    Input<string>? Quantity { set; }
    Action? Increment { set; }
    Action? Decrement { set; }
    int MaxLength { set; }
}
