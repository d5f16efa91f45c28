/*
 * Builds the identifier text printed for a group of assets. Each scanned AssetEntry is reduced to
 * one identifier: its tag value, serial number or full identifier, as the identifier type picks.
 * These are laid out in columns sized from the tag width. NotScannedAssetEntry items are summed
 * into one localized quantity line after them, separated by CRLF.
 */
using System;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

using static TelviNix.Mobile.Infrastructure.Printing.Templates.AssetIdentifierType;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal
{
    public class StandardAssetFormatter : IAssetFormatter
    {
        /// <summary>
        /// Column gap used in the column-count calculation and as the default delimiter.
        /// </summary>
        private const string TabString = "    ";

        public string FormatIdentifiers(AssetEntryBase[] assets, int maxIdentifierLength, ITemplateTag templateTag, AssetIdentifierType assetIdentifierType = Barcode)
        {
            var identifierText = string.Empty;

            var serializedAssets = assets.OfType<AssetEntry>().ToArray();
            var nonSerializedAssets = assets.OfType<NotScannedAssetEntry>().ToArray();
            var hasSerializedAssets = serializedAssets.Any();
            var hasNonSerializedAssets = nonSerializedAssets.Any();

            var templateTagWithDelimiter = templateTag as TemplateTagWithDelimiter;
            // Each column takes the longest identifier plus the tab gap, so Size 40 with
            // maxIdentifierLength 6 gives 40 / 10 = 4 columns. A tag that is not a
            // TemplateTagWithDelimiter gives 0, which puts one identifier per line.
            var columnCount = (int)Math.Floor((decimal?)(templateTag as TemplateTagWithDelimiter)?.Size / (maxIdentifierLength + TabString.Length) ?? 0);
            var delimiter = templateTagWithDelimiter?.Delimiter ?? TabString;
            if (hasSerializedAssets)
            {
                identifierText +=
                    Format(serializedAssets.Where(a => ShouldIncludeAsset(a, assetIdentifierType)).Select(a => GetAssetIdentifier(a, assetIdentifierType)).ToArray(), columnCount, delimiter);
            }
            if (hasSerializedAssets && hasNonSerializedAssets)
            {
                identifierText += "\r\n";
            }
            if (hasNonSerializedAssets)
            {
                identifierText += LocalizableStrings.NonSerializedItemIdentifiersX0.FormatUsing(nonSerializedAssets.Sum(ns => ns.Quantity));
            }

            return identifierText;
        }

        /// <summary>
        /// Barcode needs a tag; the other types accept either a tag or a serial number.
        /// </summary>
        private static bool ShouldIncludeAsset(AssetEntry assetEntry, AssetIdentifierType identifierType)
        {
            switch (identifierType)
            {
                case Barcode:
                    return assetEntry.Tag != null;

                case BarcodeAndSerialNumber:
                    return assetEntry.Tag != null || assetEntry?.SerialNumber.HasValue() == true;

                default:
                    return assetEntry?.SerialNumber.HasValue() == true || assetEntry.Tag != null;
            }
        }

        /// <summary>
        /// Any type other than Barcode and BarcodeAndSerialNumber prefers the serial number and
        /// falls back to the tag value.
        /// </summary>
        private static string GetAssetIdentifier(
            AssetEntry assetEntry, AssetIdentifierType identifierType)
        {
            switch (identifierType)
            {
                case Barcode:
                    return assetEntry?.Tag?.Value;

                case BarcodeAndSerialNumber:
                    return assetEntry?.FullIdentifier();

                default:
                    return assetEntry?.SerialNumber.HasValue() == true ? assetEntry.SerialNumber : assetEntry?.Tag?.Value;
            }
        }

        /// <summary>
        /// Joins identifiers with the delimiter and ends a row with CRLF after every columnCount-th
        /// one; nothing follows the last. Example, 5 identifiers in 2 columns: a, delimiter, b,
        /// CRLF, c, delimiter, d, CRLF, e.
        /// </summary>
        static string Format(string[] identifiers, int columnCount, string delimiter)
        {
            var text = string.Empty;

            for (var i = 0; i < identifiers.Count(); i++)
            {
                if (i + 1 == identifiers.Count())
                {
                    text += identifiers.ElementAt(i);
                }
                else if (columnCount <= 0 || (i + 1) % columnCount == 0)
                {
                    text += $"{identifiers.ElementAt(i)}\r\n";
                }
                else
                {
                    text += $"{identifiers.ElementAt(i)}{delimiter}";
                }
            }

            return text;
        }
    }
}
