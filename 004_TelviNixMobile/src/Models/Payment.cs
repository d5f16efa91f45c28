using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A payment entered during a delivery.
    /// </summary>
    public class Payment
    {
        public PaymentMethod PaymentMethod { get; set; }
        public MonetaryAmount MonetaryAmount { get; set; }
        public string CheckNumber { get; set; }
        public string Notes { get; set; }

        public decimal Amount => MonetaryAmount?.Value ?? 0m;

        public string CurrencyIsoSymbol => MonetaryAmount?.Currency?.IsoSymbol;

        public string DisplayValueWithCurrency => MonetaryAmount?.DisplayValueWithCurrency;

        public string PaymentMethodAsString => PaymentMethod.ToString();

        public string PaymentMethodFormatted => PaymentMethod == PaymentMethod.Cash ? LocalizableStrings.Cash : LocalizableStrings.Check;
    }
}
