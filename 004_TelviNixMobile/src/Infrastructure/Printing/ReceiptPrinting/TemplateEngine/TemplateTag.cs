/*
 * Defines choices for identifying an asset and for justifying template tags.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine {
	public enum AssetIdentifierType {
		Barcode,
		SerialNumberFallbackToBarcode
	}

	public enum TemplateTagJustification {
		Left,
		Right,
		Center
	}
}
