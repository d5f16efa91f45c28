/*
 * Multiple receipt printing view with a printer chooser, instructions, a print callback and a
 * predicate the view can call to ask whether printing is allowed.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IPrintMultipleReceiptsAdapter : IActionAdapter
{
    IChooseDeviceComponentAdapter? ChoosePrinterComponent { get; }
    string? Instructions { set; }
    Func<Task>? PrintReceipts { set; }
    bool IsPrintButtonEnabled { set; }
    Func<bool>? IsPrintingAllowed { set; }
}
