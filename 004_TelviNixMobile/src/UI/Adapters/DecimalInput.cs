/*
 * Holds a nullable decimal as text and corrects each change before the base Input stores it and
 * fires the callback. Blank or unparseable text becomes null, and parsed values outside
 * MinimumValue..MaximumValue are replaced by the nearer bound. The initial value is not
 * range-checked.
 */
using ServiceStack;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.UI.Adapters
{
    public class DecimalInput(
        decimal? initialValue,
        Action<string?> afterValueChanged,
        decimal minimumValue = 0,
        decimal maximumValue = decimal.MaxValue)
        : Input<string>(initialValue?.Normalize(), afterValueChanged)
    {
        public decimal MinimumValue { get; set; } = minimumValue;
        public decimal MaximumValue { get; set; } = maximumValue;

        public override void AfterValueChanged(string? value)
        {
            if (value.IsEmpty())
            {
                base.AfterValueChanged(null);
                return;
            }

            if (!decimal.TryParse(value, out var decimalValue))
            {
                base.AfterValueChanged(null);
                return;
            }

            // Example: with the default minimum 0, typing "-3" stores MinimumValue.Normalize()
            // instead, and the Value setter then pushes that stored text to the view.
            if (decimalValue < MinimumValue)
            {
                base.AfterValueChanged(MinimumValue.Normalize());
                return;
            }

            if (decimalValue > MaximumValue)
            {
                base.AfterValueChanged(MaximumValue.Normalize());
                return;
            }

            base.AfterValueChanged(value);
        }
    }
}
