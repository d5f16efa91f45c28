/*
 * Modal for configuring a receipt printer, where the view asks IsPrintingAllowed before printing.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IConfigureReceiptPrinterAdapter : IModalAdapter
{
    IChooseDeviceComponentAdapter ChoosePrinterComponent { get; }
    string Instructions { set; }
    Func<Task> PrintTestJob { set; }
    bool CanPrintTestJob { set; }
    Func<bool> IsPrintingAllowed { set; }
}
