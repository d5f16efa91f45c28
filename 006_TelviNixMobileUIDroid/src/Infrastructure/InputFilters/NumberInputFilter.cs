/*
 * Android input filter for numeric fields. Each edit's incoming characters are checked against the
 * text already in the field. Any that are not digits, that would add a second decimal separator,
 * or that would exceed the DecimalPrecision limits are deleted before the edit is applied. The
 * decimal separator comes from the current culture.
 */
using Android.Runtime;
using Android.Text;
using Java.Lang;
using System.Globalization;
using TelviNix.Mobile.UI.Constants;

namespace TelviNix.Mobile.UI.Droid.Infrastructure.InputFilters
{
    public class NumberInputFilter : Java.Lang.Object, IInputFilter
    {
        private readonly bool allowDecimals;
        private readonly DecimalPrecision precision;

        public NumberInputFilter(bool allowDecimals, DecimalPrecision precision)
        {
            this.allowDecimals = allowDecimals;
            this.precision = precision;
            // With decimals off only digits pass and no length limit is applied. ValidCharacters
            // keeps the separator of the culture current at construction.
            this.ValidCharacters = "0123456789";

            if (allowDecimals)
            {
                this.ValidCharacters += DecimalSeparator;
            }
        }

        private char DecimalSeparator => CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];

        private string ValidCharacters { get; }

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest,
            int dstart, int dend)
        {
            // Counts come from the text before the edit: "12.3" gives digitCount 2 and
            // decimalCount 1, and without a separator every character counts as a digit.
            string currentText = dest.ToString();
            bool hasDecimalSeparator = this.allowDecimals && currentText.Contains(DecimalSeparator);
            var digitCount = hasDecimalSeparator && currentText.IndexOf(DecimalSeparator) >= 0
                ? currentText.IndexOf(DecimalSeparator)
                : currentText.Length;
            var decimalCount = hasDecimalSeparator
                ? (currentText.Length - currentText.IndexOf(DecimalSeparator) - 1)
                : 0;

            SpannableStringBuilder spannableString = source is SpannableStringBuilder builder
                ? builder
                : new SpannableStringBuilder(source);

            // Walks backwards so each Delete leaves the indexes of characters still to check
            // unchanged. A SpannableStringBuilder source is edited in place.
            for (int i = end - 1; i >= start; i--)
            {
                char currentChar = source.CharAt(i);
                var isDecimalSeparator = hasDecimalSeparator && currentChar == DecimalSeparator;
                // Whether the edit starts at or before the separator decides which limit applies:
                // MaxDigits to its left, MaxDecimalDigits to its right. Example: in "12.3" with
                // MaxDecimalDigits 1, typing after the dot is refused, while typing before it is
                // checked against MaxDigits.
                var isCaretOnLeft = currentText.IndexOf(DecimalSeparator) == -1 ||
                                    (dstart <= currentText.IndexOf(DecimalSeparator));

                if (isDecimalSeparator ||
                    !this.ValidCharacters.Contains(currentChar) ||
                    (this.allowDecimals && !isCaretOnLeft && decimalCount >= this.precision.MaxDecimalDigits) ||
                    (this.allowDecimals && isCaretOnLeft && digitCount >= this.precision.MaxDigits))
                {
                    spannableString.Delete(i, i + 1);
                }
            }

            return spannableString;
        }
    }
}
