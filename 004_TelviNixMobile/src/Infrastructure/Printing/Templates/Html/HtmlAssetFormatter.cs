/*
 * Formats a set of asset entries as HTML text. Scanned entries are listed by identifier and
 * separated by two non-breaking spaces, and not-scanned entries are summed into one localized
 * count line. Entries of other types are ignored, and no qualifying entries gives an empty string.
 */
using System;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Html;

public class HtmlAssetFormatter : IAssetFormatter
{
    public string FormatIdentifiers(AssetEntryBase[] assets, int maxIdentifierLength, ITemplateTag templateTag, AssetIdentifierType assetIdentifierType = AssetIdentifierType.Barcode)
    {
        var serializedList = string.Empty;
        var serializedItems = assets.OfType<AssetEntry>().ToArray();
        var notScannedItems = assets.OfType<NotScannedAssetEntry>().ToArray();

        var anySerializedItems = serializedItems.Any();
        var anyNotScannedItems = notScannedItems.Any();
        if (anySerializedItems)
        {
            if (assetIdentifierType == AssetIdentifierType.BarcodeAndSerialNumber)
            {
                // Entries with a tag value or a serial number are listed with their full
                // identifier; in the else branch only entries with a tag value are listed.
                serializedList += String.Join("&nbsp; &nbsp;", serializedItems.Where(a => a.Tag?.Value != null || a.SerialNumber.HasValue()).Select(a => HtmlTemplateTag.EncodeForHtmlTemplate(a.FullIdentifier())));
            }
            else
            {
                serializedList += String.Join("&nbsp; &nbsp;", serializedItems.Where(a => a.Tag?.Value != null).Select(a => HtmlTemplateTag.EncodeForHtmlTemplate(a.Tag.Value)));
            }
        }

        if (anySerializedItems && anyNotScannedItems)
        {
            // Line break only when both groups are present, so neither group gets a stray break.
            serializedList += "<br />";
        }

        if (anyNotScannedItems)
        {
            // Not-scanned entries are summarized by total quantity, so two entries with quantities
            // 2 and 3 report 5.
            serializedList += LocalizableStrings.NonSerializedItemIdentifiersX0.FormatUsing(notScannedItems.Sum(ns => ns.Quantity));
        }

        return serializedList;
    }
}
