/*
 * Covers both email and printed receipts in one view. It has address inputs and labels, Bluetooth
 * and web view printing controls, an HTML receipt and a printer chooser.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IPublishReceiptAdapter : IActionAdapter
{
    Input<string>? AdditionalEmailAddress { set; }
    bool ShowAdditionalEmailAddress { set; }
    string? DefaultEmailAddress { set; }
    bool ShowDefaultEmailAddress { set; }
    int AdditionalEmailMaxLength { set; }
    string? WarningMessage { set; }
    string? Instructions { set; }
    Func<Task>? PrintDeliveryReceipt { set; }
    bool ShowBluetoothPrintingControls { set; }
    bool ShowWebViewPrinting { set; }
    bool ShowEmailControls { set; }
    bool IsPrintButtonEnabled { set; }
    /// <summary>
    /// Predicate the view can call to ask logic whether printing is allowed at that moment.
    /// </summary>
    Func<bool>? IsPrintingAllowed { set; }
    string? PrintHtmlTemplateLabel { set; }
    /// <summary>
    /// Callback the view invokes once the HTML template has loaded.
    /// </summary>
    Action? OnHtmlTemplateLoaded { set; }
    string? DefaultEmailReceiptLabel { set; }
    string? AdditionalEmailAddressLabel { set; }
    string? HtmlReceipt { set; }
    IChooseDeviceComponentAdapter? ChoosePrinterComponent { get; }
    /// <summary>
    /// Readable so logic can get back the callback it set.
    /// </summary>
    Action? OnPrinted { get; set; }
}
