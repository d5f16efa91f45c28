/*
 * View for collecting a tag and a serial number, with online validation and voice entry support.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ICollectBarcodeAndSerialAdapter : 
    IOnlineAssetValidationAdapter, IVoiceEntrySupportedAdapter
{
    ICollectBarcodeAndSerialComponentAdapter CollectBarcodeAndSerialComponent { get; }
}
