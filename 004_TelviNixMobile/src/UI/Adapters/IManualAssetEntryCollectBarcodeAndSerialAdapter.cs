/*
 * Secondary step that needs network access and exposes a barcode and serial collection component.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IManualAssetEntryCollectBarcodeAndSerialAdapter : ISecondaryWorkflowAdapter, IRequireNetworkConnectivity
{
    ICollectBarcodeAndSerialComponentAdapter? CollectBarcodeAndSerialComponent { get; }
}
