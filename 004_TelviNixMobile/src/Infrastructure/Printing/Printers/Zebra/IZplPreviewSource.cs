/*
 * Source of a ZPL preview: whether a preview is possible, the PrintJob to show, and the menu,
 * instruction and failure texts.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.Printers.Zebra;

public interface IZplPreviewSource
{
    bool CanPreviewZpl { get; }
    PrintJob GetZplPreviewData();
    string ZplPreviewInstructions { get; }
    string ZplMenuLabel { get; }
    string UnableToGenerateZplPreviewMessage { get; }
}
