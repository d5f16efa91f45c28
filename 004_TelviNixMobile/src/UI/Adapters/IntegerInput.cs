/*
 * Keeps an integer as text and replaces blank, unparseable or out-of-range entries with the text
 * of the nearest bound. Only in-range text reaches the base store and callback.
 */
using ServiceStack;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.UI.Adapters;

public class IntegerInput(
    string? initialValue,
    Action<string?> afterValueChanged,
    int minimumValue = int.MinValue,
    int maximumValue = int.MaxValue)
    : Input<string?>(initialValue, afterValueChanged)
{
    public int MinimumValue { get; set; } = minimumValue;
    public int MaximumValue { get; set; } = maximumValue;

    public override void AfterValueChanged(string? value)
    {
        if (value.IsEmpty())
        {
            // Assigning Value rather than calling the base re-runs this method on the replacement
            // text and pushes it to the view. With the defaults, blank text becomes the text of
            // int.MinValue.
            Value = MinimumValue.ToCultureString();
            return;
        }

        if (!int.TryParse(value, out var intValue))
        {
            Value = MinimumValue.ToCultureString();
            return;
        }

        if (intValue < MinimumValue)
        {
            Value = MinimumValue.ToCultureString();
            return;
        }

        if (intValue > MaximumValue)
        {
            Value = MaximumValue.ToCultureString();
            return;
        }

        base.AfterValueChanged(value);
    }
}
