/*
 * Secondary step that needs network access and exposes a key fields entry component.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IManualAssetEntryEnterKeyFieldsAdapter : ISecondaryWorkflowAdapter, IRequireNetworkConnectivity
{
    IEnterKeyFieldsComponentAdapter? EnterKeyFieldsComponent { get; }
}
