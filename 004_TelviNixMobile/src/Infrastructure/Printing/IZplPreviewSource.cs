/*
 * Describes a source that can give a ZPL preview print job, along with its menu label,
 * instructions and failure message.
 */
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;

namespace TelviNix.Mobile.Infrastructure.Printing;

public interface IZplPreviewSource
{
    bool CanPreviewZpl { get; }
    PrintJob GetZplPreviewData();
    string ZplPreviewInstructions { get;}
    string ZplMenuLabel { get; }
    string UnableToGenerateZplPreviewMessage { get; }
}
