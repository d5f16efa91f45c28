/*
 * Builds the HTML shown for a set of assets: serialized identifiers joined by non-breaking spaces,
 * then a localized count of non-serialized items.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.HtmlPrinting;

using ReceiptPrinting;

public class HtmlAssetFormatter : IAssetFormatter
{
    public string FormatIdentifiers(AssetEntryBase[] assets, int maxIdentifierLength, ITemplateTag templateTag, TemplateEngine.AssetIdentifierType assetIdentifierType = TemplateEngine.AssetIdentifierType.Barcode)
    {
        string identifiersToPrint = string.Empty;
        AssetEntry[] localAssets = assets.OfType<AssetEntry>().ToArray();
        NotScannedAssetEntry[] notScannedAssets = assets.OfType<NotScannedAssetEntry>().ToArray();
        if (localAssets.Any())
        {
            // Assets without a tag value are skipped, and each value is encoded for the template
            // before joining.
            identifiersToPrint += string.Join("&nbsp; &nbsp;", localAssets.Where(a => a.Tag?.Value != null).Select(a => HtmlTemplateTag.EncodeForHtmlTemplate(a.Tag.Value)));
        }

        // The line break appears only when both kinds of asset are present.
        if (localAssets.Any() && notScannedAssets.Any())
        {
            identifiersToPrint += "<br />";
        }

        // NOT SERIALIZED ASSET SUPPORT
        if (notScannedAssets.Any())
        {
            // Shows the summed quantity, e.g. quantities 2 and 3 give one line for 5.
            identifiersToPrint += LocalizableStrings.NonSerializedItemIdentifiersX0.FormatUsing(notScannedAssets.Sum(ns => ns.Quantity));
        }

        return identifiersToPrint;

    }
}
