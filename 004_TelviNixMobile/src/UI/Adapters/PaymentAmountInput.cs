/*
 * Keeps a nullable payment amount as text. The initial amount is shown with two fixed decimals,
 * and a null amount gives an empty string. Each change is then checked as in DecimalInput: blank
 * or unparseable text is stored as null, and out-of-range amounts are replaced by the bound.
 */
using ServiceStack;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.UI.Adapters
{
    public class PaymentAmountInput(
        decimal? initialValue,
        Action<string?> afterValueChanged,
        decimal minimumValue = 0,
        decimal maximumValue = decimal.MaxValue)
        : Input<string>(initialValue.NullOr(val => val.ToString("F2"), null) 
                        ?? string.Empty, afterValueChanged)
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

            if (decimalValue < MinimumValue)
            {
                // Bounds are written with ToCultureString, so with MinimumValue 0 an entry of "-1"
                // is stored as the culture text of 0.
                base.AfterValueChanged(MinimumValue.ToCultureString());
                return;
            }

            if (decimalValue > MaximumValue)
            {
                base.AfterValueChanged(MaximumValue.ToCultureString());
                return;
            }

            base.AfterValueChanged(value);
        }
    }
}
