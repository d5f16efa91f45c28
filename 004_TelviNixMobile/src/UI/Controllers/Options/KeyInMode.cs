/*
 * What manual key-in collects: nothing, barcode, barcode and serial, or key fields.
 */
namespace TelviNix.Mobile.UI.Controllers.Options
{
    public enum KeyInMode
    {
        None,
        BarcodeOnly,
        BarcodeAndSerial,
        KeyFields
    }
}
