/*
 * Builds the HTML identifier text for a receipt. Tag values of scanned AssetEntry items are
 * HTML-encoded and joined by two non-breaking spaces. A <br /> separates them from one localized
 * line giving the total quantity of not-scanned entries.
 */
using System.Linq;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure.Printing.HtmlPrinting
{
	public class HtmlFormatIdentifiers : IFormatIdentifiers
	{
		public string GetItemIdentifiers(AssetEntryBase[] assets, int maxIdentifierLength, ITemplateTag templateTag)
		{
			string identifiers = string.Empty;

			var assetEntries = assets.OfType<AssetEntry>().ToArray();

			var nonSerializedAssemblyEntries = assets.OfType<NotScannedAssetEntry>().ToArray();

			bool hasScannedItems = assetEntries.Any();
			bool hasNonSerializedItems = nonSerializedAssemblyEntries.Any();

			if (hasScannedItems)
			{
				// Entries whose Tag or Tag.Value is null are skipped.
				identifiers += string.Join("&nbsp; &nbsp;", assetEntries.Where(a => a.Tag?.Value != null).Select(a => HtmlTemplateTag.EncodeForHtmlTemplate(a.Tag.Value)));
			}

			if (hasScannedItems && hasNonSerializedItems)
			{
				identifiers += "<br />";
			}

			if (hasNonSerializedItems)
			{
				// For example, not-scanned quantities of 2 and 3 put 5 into the localized text.
				identifiers += LocalizableStrings.NonSerializedItemIdentifiersX0.FormatUsing(nonSerializedAssemblyEntries.Sum(ns => ns.Quantity));
			}

			return identifiers;
		}
	}
}
