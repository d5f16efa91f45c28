using System.Collections.Generic;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using ServiceStack;
using System.Globalization;
using System.Linq;

namespace TelviNix.Mobile.Models
{
    public class Currency
    {
        public Currency(string isoSymbol, string symbol, string englishName)
        {
            IsoSymbol = isoSymbol;
            Symbol = symbol;
            EnglishName = englishName;
        }

        public string IsoSymbol { get; }

        public string Symbol { get; }

        public string EnglishName { get; }

        /// <summary>
        /// Hashes only IsoSymbol, matching Equals; a null symbol hashes to zero.
        /// </summary>
        public override int GetHashCode() => IsoSymbol?.GetHashCode() ?? 0;

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Currencies are equal by ISO symbol ignoring case, so "usd" and "USD" match even when
            // Symbol or EnglishName differ.
            return obj is Currency currency && this.IsoSymbol.EqualsIgnoreCase(currency.IsoSymbol);
        }
    }

    public static class RegionInfoExtensions
    {
        /// <summary>
        /// A null RegionInfo is passed through as null rather than producing a currency.
        /// </summary>
        public static Currency ToCurrency(this RegionInfo regionInfo)
            => regionInfo.NullOr(ri => new Currency(ri.ISOCurrencySymbol, ri.CurrencySymbol, ri.EnglishName));
    }

    /// <summary>
    /// A collection of currencies to show the user as selectable options when adding payments to a trip.
    /// </summary>
    public class CurrencyConfiguration
    {
        public CurrencyConfiguration(List<Currency> currenciesAllowed, Currency defaultCurrency)
        {
            CurrenciesAllowed = currenciesAllowed;
            DefaultCurrency = defaultCurrency;
        }

        /// <summary>
        /// Single-currency form: the one currency is both the only allowed option and the default,
        /// so ClientUsesMultipleCurrencies is false.
        /// </summary>
        public CurrencyConfiguration(Currency currency)
            => (CurrenciesAllowed, DefaultCurrency) = (new[] { currency }.ToList(), currency);

        /// <summary>
        /// A list of currency (symbols) allowed to be added as payments to trips in the app.
        /// </summary>
        public List<Currency> CurrenciesAllowed { get; init; }

        /// <summary>
        /// The default currency to use if selected as a currency for a trip, and when Order CSV imports are performed.
        /// </summary>
        public Currency DefaultCurrency { get; init; }

        /// <summary>
        /// Any configuration that has a list of greater than one currencies, means the app should prompt the user
        /// as to what currency they prefer to use for this trip.
        /// </summary>
        public bool ClientUsesMultipleCurrencies => CurrenciesAllowed.Count > 1;

        /// <summary>
        /// Returns the currency configuration for payment options.
        /// </summary>
        public static CurrencyConfiguration PaymentCurrencies
            => CreateConfiguration(IoC.Resolve<IDeviceConfigManager>().Current.PaymentCurrencies);

        /// <summary>
        /// Returns the currency configuration for order options.
        /// </summary>
        public static CurrencyConfiguration OrderCurrencies
            => CreateConfiguration(IoC.Resolve<IDeviceConfigManager>().Current.DefaultOrderCurrency);

        /// <summary>
        /// Returns a currency configuration object based on currency configuration IDs coming from the dynamic configuration of
        /// the system. Currencies are referenced by their ISO symbol; all other data of that currency not provided by CurrencyTools
        /// are treated as default, such as the symbol.
        /// </summary>
        /// <param name="symbolsCsv">A CSV of ISO currency symbol strings, which will become the default configuration of currencies.</param>
        private static CurrencyConfiguration CreateConfiguration(string symbolsCsv)
        {
            // An empty or missing setting falls back to the USD configuration.
            if (symbolsCsv.DoesNotHaveValue())
            {
                return DefaultConfiguration;
            }

            // Unknown ISO symbols resolve to no region and are dropped, so "USD,XYZ" yields only
            // USD when XYZ is not found.
            var currencies = symbolsCsv
                .SplitCsv()
                .Select(CurrencyTools.GetRegionInfoFor)
                .Where(ri => ri != null)
                .Select(ri => ri.ToCurrency()).ToList();

            // The first valid symbol in the list becomes the default; if every symbol was dropped,
            // USD is used instead.
            return currencies.Count != 0
                ? new CurrencyConfiguration(currencies, currencies.First())
                : DefaultConfiguration;
        }

        /// <summary>
        /// A new instance is built on each access, so callers never share one mutable list.
        /// </summary>
        private static CurrencyConfiguration DefaultConfiguration => new(CurrencyTools.GetCurrencyByIsoCurrencySymbol("USD"));
    }

    public class CurrencyOption : ISelectableItem
    {
        public CurrencyOption(Currency currency, int itemId)
        {
            ItemId = itemId;
            // The ISO code is shown as the option name, with the English name as its description.
            ItemDisplayName = currency.IsoSymbol;
            ItemDescription = currency.EnglishName;
            Currency = currency;
        }

        public int? ItemId { get; set; }

        public string ItemDisplayName { get; set; }

        public string ItemDescription { get; set; }

        public Currency Currency { get; set; }
    }
}
