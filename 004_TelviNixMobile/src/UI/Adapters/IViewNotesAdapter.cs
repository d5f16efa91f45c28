/*
 * Notes modal that can also print a delivery receipt, with flags for Bluetooth printer controls
 * and for web view printing of an HTML receipt. The controller supplies the print callback, a
 * printing-allowed check and the texts.
 */
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IViewNotesAdapter : IModalAdapter
    {
        Action OnHtmlTemplateLoaded { set; }
        Func<Task> PrintDeliveryReceipt { set; }
        Func<bool> IsPrintingAllowed { set; }
        IChooseDeviceComponentAdapter ChoosePrinterComponent { get; }
        bool IsPrintButtonEnabled { set; }
        bool ShowBluetoothPrintingControls { set; }
        bool ShowWebViewPrinting { set; }
        string Header { set; }
        string HtmlReceipt { set; }
        string Instructions { set; }
        string Notes { set; }
        string PrintHtmlTemplateLabel { set; }
    }
}
