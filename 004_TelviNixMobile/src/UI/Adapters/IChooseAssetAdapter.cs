/*
 * Asset choice view that adds a choose-asset component to online asset validation.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IChooseAssetAdapter : 
    IOnlineAssetValidationAdapter
{
    IChooseAssetComponentAdapter ChooseAssetComponent { get; }
}
