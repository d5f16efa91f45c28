/*
 * Works out the text to print for one template tag of a generic action. The shared common source
 * is asked first. Only when it has no value does the switch map the action's own tag types to
 * holder, product code, ownership, location, use state and lot fields. Any other tag falls back to
 * its own text. The context overload first tries per-asset values when the context is an asset
 * entry, then falls back to the plain lookup.
 */
using TelviNix.Mobile.Infrastructure.Printing.Templates;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.GenericActions
{
    public class GenericActionTagValueRetriever : ITagValueRetriever<GenericAction>
    {
        private readonly CommonTagValueSource<GenericAction> commonTagValueSource;

        public GenericActionTagValueRetriever(CommonTagValueSource<GenericAction> commonTagValueSource)
        {
            this.commonTagValueSource = commonTagValueSource;
        }

        public string GetTagValue(ITemplateTag templateTag, GenericAction action)
        {
            // A null tag or null action gives an empty string instead of throwing. The context
            // overload checks only the tag and relies on this check for a null action.
            if(templateTag == null || action == null)
            {
                return string.Empty;
            }

            if(commonTagValueSource.TryGetTagValue(templateTag, action, out var value))
            {
                return value;
            }

            // Null-conditional access means a missing holder, selection, lot number or expiration
            // date yields null, not the tag's TextToPrint.
            return templateTag.TagType switch
            {
                TemplateTagTypes.HolderStr => action.Holder?.MId,
                TemplateTagTypes.HolderName => action.Holder?.Name,
                TemplateTagTypes.ProductCode => action.SelectedProductCode?.Name,
                TemplateTagTypes.Ownership => action.SelectedOwnership?.Name,
                TemplateTagTypes.LocationName => action.SelectedLocation?.Name,
                TemplateTagTypes.LocationStr => action.SelectedLocation?.MId,
                TemplateTagTypes.UseState => action.SelectedUseState?.Name,
                TemplateTagTypes.EnteredLotNumber => action.EnteredLotNumber?.TagValueOrDefault(),
                TemplateTagTypes.LotExpirationDate => action.LotExpirationDate?.ToShortDateString(),
                _ => templateTag.TextToPrint
            };
        }

        public string GetTagValue<T>(ITemplateTag templateTag, GenericAction action, T context)
        {
            if(templateTag == null)
            {
                return string.Empty;
            }

            if (context is AssetEntryBase assetEntry)
            {
                // Only a null asset value hands the tag back to the action-level lookup; an empty
                // string from the asset source is returned as it is.
                return AssetEntryTagValueSource.GetAssetTagValue(templateTag, assetEntry) ?? GetTagValue(templateTag, action);
            }

            return GetTagValue(templateTag, action);
        }
    }

}
