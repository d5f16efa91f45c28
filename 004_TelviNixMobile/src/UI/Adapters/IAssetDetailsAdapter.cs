/*
 * Modal that shows asset details through an asset search component it exposes.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IAssetDetailsAdapter : IModalAdapter
{
    IAssetSearchComponentAdapter AssetSearchComponent { get; }
}
