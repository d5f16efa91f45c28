using System.Globalization;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// An amount of money in a currency; the display values use the current culture's number
    /// format with two decimals.
    /// </summary>
    public class MonetaryAmount
    {
        public decimal Value { get; set; }
        public Currency Currency { get; set; }

        public string DisplayValueNoCurrency => Value.ToString("N2", CultureInfo.CurrentCulture);

        /// <summary>
        /// The currency symbol goes before the number, e.g. "$12.50"; without a currency only the
        /// number is shown.
        /// </summary>
        public string DisplayValueWithCurrency => Currency == null ? DisplayValueNoCurrency : $"{Currency.Symbol}{DisplayValueNoCurrency}";
    }
}
