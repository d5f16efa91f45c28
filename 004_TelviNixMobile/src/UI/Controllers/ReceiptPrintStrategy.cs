/*
 * How a receipt is printed: not at all, as HTML, or over Bluetooth.
 */
namespace TelviNix.Mobile.UI.Controllers
{
    public enum ReceiptPrintStrategy
    {
        None,
        Html,
        Bluetooth,
    }
}
