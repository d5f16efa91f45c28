/*
 * When hardware barcode scans are accepted: never, when preferred, or always.
 */
namespace TelviNix.Mobile.Enums;

public enum BarcodeHardwareScanAcceptance 
{
    Never,
    WhenPreferred,
    Always
}
