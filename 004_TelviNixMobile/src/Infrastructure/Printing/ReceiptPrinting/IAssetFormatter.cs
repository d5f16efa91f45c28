/*
 * Turns asset identifiers into one string for a template tag, given a maximum identifier length
 * and an identifier type that defaults to Barcode.
 */
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;

public interface IAssetFormatter
{
	string FormatIdentifiers(
		AssetEntryBase[] assets, 
		int maxIdentifierLength,
		ITemplateTag templateTag,
		AssetIdentifierType assetIdentifierType = AssetIdentifierType.Barcode);
}
