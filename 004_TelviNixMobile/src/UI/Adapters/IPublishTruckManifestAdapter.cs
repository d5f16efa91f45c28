/*
 * Truck manifest modal. Logic toggles the Bluetooth or web view printing controls and passes an
 * HTML manifest. The view exposes a printer chooser and a signature component, and takes a signer
 * name input.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IPublishTruckManifestAdapter : IModalAdapter
{
    string? WarningMessage { set; }
    string? Instructions { set; }
    Func<Task>? PrintTruckManifest { set; }
    bool ShowBluetoothPrintingControls { set; }
    bool ShowWebViewPrinting { set; }
    bool IsPrintButtonEnabled { set; }
    Func<bool>? IsPrintingAllowed { set; }
    string? PrintHtmlTemplateLabel { set; }
    Action? OnHtmlTemplateLoaded { set; }
    string? HtmlManifest { set; }
    IChooseDeviceComponentAdapter? ChoosePrinterComponent { get; }
    ISignatureComponentAdapter? SignatureComponent { get; }
    Input<string>? SignersName { set; }
}
