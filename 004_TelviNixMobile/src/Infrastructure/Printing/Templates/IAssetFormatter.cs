/*
 * Contract for turning asset entries into identifier text for a template tag, capped at a maximum
 * identifier length.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates
{
    public interface IAssetFormatter
    {
        string FormatIdentifiers(AssetEntryBase[] assets, int maxIdentifierLength, ITemplateTag templateTag,
            AssetIdentifierType assetIdentifierType);
    }
}
