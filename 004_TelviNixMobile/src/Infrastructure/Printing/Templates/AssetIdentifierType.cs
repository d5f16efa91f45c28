/*
 * How a template identifies an asset: by barcode, by serial number falling back to barcode, or by
 * both.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.Templates;

public enum AssetIdentifierType
{
    Barcode,
    SerialNumberFallbackToBarcode,
    BarcodeAndSerialNumber
}
