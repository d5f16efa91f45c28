/*
 * Maps ISO currency codes to one representative RegionInfo and formats prices with that region's
 * currency symbol. The map is built once, in the static constructor, from every specific culture
 * the runtime reports. Cultures whose RegionInfo cannot be created are skipped, and the regions
 * sharing a code are reduced to one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure
{
    public static class CurrencyTools
    {
        private static readonly Dictionary<string, RegionInfo> RegionInfoMap;

        static CurrencyTools()
        {
            RegionInfoMap = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(culture =>
                {
                    try
                    {
                        return new RegionInfo(culture.Name);
                    }
                    catch
                    {
                        return null;
                    }
                })
                .Where(ri => ri != null)
                .GroupBy(ri => ri.ISOCurrencySymbol)
                .ToDictionary(x => x.Key, x => ChooseBestRegion(x.ToArray()));
        }

        private static RegionInfo ChooseBestRegion(RegionInfo[] regions)
        {
            var currentRegion = RegionInfo.CurrentRegion;
            
            // The current region wins when it uses this currency; otherwise the first region in
            // the group is used.
            if (regions.Any(r => r.TwoLetterISORegionName == currentRegion.TwoLetterISORegionName))
                return currentRegion;

            return regions.FirstOrDefault();
        }

        private static bool TryGetCurrencySymbol(string isoCurrencySymbol, out string symbol)
        {
            // The out value defaults to the current culture's symbol even when the method returns
            // false.
            symbol = NumberFormatInfo.CurrentInfo.CurrencySymbol;

            if (isoCurrencySymbol.DoesNotHaveValue())
                return false;

            // Normalized here, so " eur" finds "EUR"; GetRegionInfoFor does no such normalization
            // and returns null for "eur".
            isoCurrencySymbol = isoCurrencySymbol.ToUpper().Trim();

            if (!RegionInfoMap.TryGetValue(isoCurrencySymbol, out var region))
                return false;

            symbol = region.CurrencySymbol;
            return true;
        }

        public static string FormatPriceWithCurrency(decimal value, string currency)
        {
            if (TryGetCurrencySymbol(currency, out var symbol))
                return $"{symbol}{Math.Round(value, 2, MidpointRounding.AwayFromZero).ToString("F2")}";
            return value.ToString("C", CultureInfo.CurrentCulture);
        }

        public static RegionInfo GetRegionInfoFor(string isoCurrencySymbol)
        {
            if (isoCurrencySymbol == null)
                return null;

            if (RegionInfoMap.TryGetValue(isoCurrencySymbol, out var region))
                return region;

            return null;
        }

        public static Currency GetCurrencyByIsoCurrencySymbol(string isoCurrencySymbol)
        {
            var region = GetRegionInfoFor(isoCurrencySymbol);

            // Null for unknown or null codes; otherwise the region is converted to a Currency.
            return region?.ToCurrency();
        }
    }
}
