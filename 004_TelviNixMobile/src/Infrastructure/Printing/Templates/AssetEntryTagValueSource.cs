/*
 * Maps an asset-related template tag to its printed text. Serial-number and barcode tags are
 * answered only for the concrete AssetEntry type, product-code tags for any asset, and every other
 * tag yields null.
 */
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates
{
    public class AssetEntryTagValueSource
    {
        public static string GetAssetTagValue(ITemplateTag templateTag, AssetEntryBase asset)
        {
            // For an AssetEntry, a tag that this first switch does not match falls through to the
            // product-code switch below.
            if (asset is AssetEntry entry)
            {
                switch (templateTag.TagType)
                {
                    case Thermal.TemplateTagTypes.AssetSerialNumber:
                        return entry.SerialNumber;
                    case Thermal.TemplateTagTypes.Barcode:
                    case Thermal.TemplateTagTypes.AssetBarcode:
                        return entry.TagForDisplay;
                }
            }

            // Other asset types reach this switch for every tag, so their serial and barcode tags
            // end in null; ?. also yields null when no product code is set.
            switch (templateTag.TagType)
            {
                case Thermal.TemplateTagTypes.AssetProductCode:
                    return asset.ProductCode?.Name;
                case Thermal.TemplateTagTypes.AssetProductCodeShortDesc:
                    return asset.ProductCode?.ShortDescription;
                default:
                    return null;
            }
        }
    }
}
