/*
 * Whether barcode replacement runs offline or online.
 */
namespace TelviNix.Mobile.Models
{
    public enum ReplaceBarcodeActionModes
    {
        Offline = 0,
        Online = 1
    }
}
