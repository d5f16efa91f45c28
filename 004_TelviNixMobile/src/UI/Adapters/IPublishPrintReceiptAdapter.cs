/*
 * Print receipt view. Logic toggles the Bluetooth and web view printing controls, passes an HTML
 * receipt, and supplies print, template-loaded and printing-allowed callbacks.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IPublishPrintReceiptAdapter : IActionAdapter
{
    IChooseDeviceComponentAdapter? ChoosePrinterComponent { get; }
    string? Instructions { set; }
    Func<Task>? PrintDeliveryReceipt { set; }
    bool ShowBluetoothPrintingControls { set; }
    bool ShowWebViewPrinting { set; }
    bool IsPrintButtonEnabled { set; }
    Func<bool>? IsPrintingAllowed { set; }
    string? PrintHtmlTemplateLabel { set; }
    Action? OnHtmlTemplateLoaded { set; }
    string? HtmlReceipt { set; }
    /// <summary>
    /// Readable as well, so logic can read back the callback it set.
    /// </summary>
    Action? OnPrinted { get; set; }
}
