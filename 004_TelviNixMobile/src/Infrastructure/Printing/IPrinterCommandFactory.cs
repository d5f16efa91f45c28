/*
 * Builds printer commands for text, barcodes, QR codes and hex-mode bitmaps at given positions,
 * plus the raw preamble and conclusion bytes that go around a document.
 */
namespace TelviNix.Mobile.Infrastructure.Printing;

public interface IPrinterCommandFactory
{
    PrinterCommand CreateTextCommand(string text, int yPosition);
    IEnumerable<PrinterCommand> CreateBarcodeCommands(string text, int height, int xPosition, int yPosition);
    IEnumerable<PrinterCommand> CreateQrCodeCommands(string text, int size, int xPosition, int yPosition);
    IEnumerable<PrinterCommand> CreateHexModeBitmapCommands(byte[] hexModeData, int width, int height, int xPosition, int yPosition);
    /// <summary>
    /// Takes the total document height, so the caller must know the full layout before it can build
    /// the preamble.
    /// </summary>
    byte[] CreatePreamble(int totalDocumentHeight);
    byte[] CreateConclusion();
}
