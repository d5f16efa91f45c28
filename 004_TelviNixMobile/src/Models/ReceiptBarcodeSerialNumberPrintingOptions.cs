namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Enumerates possible values for thermal printing asset barcodes or serial numbers
    /// </summary>
    public enum ReceiptBarcodeSerialNumberPrintingOptions
    {
        /// <summary>
        /// The fallback options print one value and use the other only when the first is missing.
        /// </summary>
        BarcodeAndSerialNumber = 0,
        SerialNumberFallbackToBarcode = 1,
        BarcodeFallbackToSerialNumber = 2
    }
}
