/*
 * Turns a receipt's asset entries into printable text. Scanned entries are listed by tag value in
 * columns sized to the print width. Not-scanned entries are summed into one localized quantity
 * line, placed after the list with a line break between.
 */
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts.TemplateEngine
{
    public class FormatIdentifiers : IFormatIdentifiers
    {
        private const string TabString = "    ";

        public string GetItemIdentifiers(AssetEntryBase[] assets, int width, int maxIdentifierLength)
        {
            var formattedString = string.Empty;

            var assetEntries = assets.OfType<AssetEntry>().ToArray();
            var notScannedAssetEntries = assets.OfType<NotScannedAssetEntry>().ToArray();

            var hasAssets = assetEntries.Any();
            var hasNotScannedAssets = notScannedAssetEntries.Any();

            // Each column holds the longest identifier plus one tab. For example, width 32 with a
            // longest identifier of 12 gives 32 / 16 = 2 columns. A width below the padded length
            // gives 0.
            var columns = (int)System.Math.Floor((decimal)width / (decimal)(maxIdentifierLength + TabString.Length));

            if (hasAssets)
                formattedString += Format(assetEntries.Where(a => a.Tag != null).Select(a => a.Tag.Value).ToArray(), columns);

            if (hasAssets && hasNotScannedAssets)
                formattedString += "\r\n";

            if (hasNotScannedAssets)
                formattedString += LocalizableStrings.NonSerializedItemIdentifiersX0.FormatUsing(notScannedAssetEntries.Sum(ns => ns.Quantity));

            return formattedString;
        }

        /// <summary>
        /// Joins the identifiers left to right with the four-space tab and breaks the line after
        /// every columnCount-th one; the last identifier gets no separator. With five ids and 2
        /// columns the rows are "a b", "c d", "e". A columnCount of 0 puts each identifier on its
        /// own line.
        /// </summary>
        private static string Format(string[] identifiers, int columnCount)
        {
            var ret = string.Empty;
            for (var i = 0; i < identifiers.Count(); i++)
            {
                if (i + 1 == identifiers.Count())
                    ret += identifiers.ElementAt(i);
                else if (columnCount == 0 || (i + 1) % columnCount == 0)
                    ret += identifiers.ElementAt(i) + "\r\n";
                else
                    ret += identifiers.ElementAt(i) + TabString;
            }

            return ret;
        }
    }
}
