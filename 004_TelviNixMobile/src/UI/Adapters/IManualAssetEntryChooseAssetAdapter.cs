/*
 * Secondary step that needs network access and exposes a choose-asset component.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IManualAssetEntryChooseAssetAdapter : ISecondaryWorkflowAdapter, IRequireNetworkConnectivity
{
    IChooseAssetComponentAdapter? ChooseAssetComponent { get; }
}
