/*
 * Kind of scanner in use, with None as the zero default.
 */
namespace TelviNix.Mobile.Enums;

public enum ScannerType
{
    None,
    Barcode,
    Rfid
}
