/*
 * Chooses whether delivery receipts print through an HTML template or over Bluetooth.
 */
namespace TelviNix.Mobile.UI.Controllers
{
    public enum DeliveryReceiptPrintStrategy
    {
        Html,
        Bluetooth
    }
}
