/*
 * Builds plain-text identifier text for a receipt. Scanned tag values are laid out in rows with
 * CRLF line breaks, and each row's column count comes from the tag's size. After them comes a line
 * with the total quantity of not-scanned entries.
 */
using System;
using System.Linq;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine
{
	public class FormatIdentifiers : IFormatIdentifiers
	{
		private const string TabString = "    ";

		public string GetItemIdentifiers(AssetEntryBase[] assets, int maxIdentifierLength, ITemplateTag templateTag)
		{
			string identifiers = string.Empty;

			var assetEntries = assets.OfType<AssetEntry>().ToArray();

			var nonSerializedAssemblyEntries = assets.OfType<NotScannedAssetEntry>().ToArray();

			bool hasScannedItems = assetEntries.Any();
			bool hasNonSerializedItems = nonSerializedAssemblyEntries.Any();

			var size = (templateTag as TemplateTagWithDelimiter)?.Size ?? 0;
			// Despite its name, this is the number of columns per row. For example, size 40 and
			// maxIdentifierLength 6 give floor(40 / (6 + 4)) = 4. A tag that is not a
			// TemplateTagWithDelimiter gives size 0, so every identifier goes on its own line.
			int lineCount = (int)Math.Floor(size / (decimal)(maxIdentifierLength + TabString.Length));
			var delimiter = (templateTag as TemplateTagWithDelimiter)?.Delimiter ?? TabString;

			if (hasScannedItems)
			{
				// Only entries with a null Tag are skipped, and values are not encoded.
				identifiers += Format(assetEntries.Where(a => a.Tag != null).Select(a => a.Tag.Value).ToArray(), lineCount, delimiter);
			}

			if (hasScannedItems && hasNonSerializedItems)
			{
				identifiers += "\r\n";
			}

			if (hasNonSerializedItems)
			{
				identifiers += LocalizableStrings.NonSerializedItemIdentifiersX0.FormatUsing(nonSerializedAssemblyEntries.Sum(ns => ns.Quantity));
			}

			return identifiers;
		}

		/// <summary>
		/// Worked example: five identifiers a–e with columnCount 2 give "a", delimiter, "b", CRLF,
		/// "c", delimiter, "d", CRLF, "e". The last item never gets a trailing separator.
		/// </summary>
		private static string Format(string[] identifiers, int columnCount, string delimiter)
		{
			var result = string.Empty;
			for (var i = 0; i < identifiers.Count(); i++)
			{
				if (i + 1 == identifiers.Count())
				{
					result += identifiers.ElementAt(i);
				}
				else if (columnCount <= 0 || (i + 1) % columnCount == 0)
				{
					result += identifiers.ElementAt(i) + "\r\n";
				}
				else
				{
					result += identifiers.ElementAt(i) + delimiter;
				}
			}

			return result;
		}
	}
}
