/*
 * Secondary workflow step that hands barcode and serial collection to a nested component.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISecondaryCollectBarcodeAndSerialAdapter : ISecondaryWorkflowAdapter
{
    ICollectBarcodeAndSerialComponentAdapter CollectBarcodeAndSerialComponent { get; }
}
