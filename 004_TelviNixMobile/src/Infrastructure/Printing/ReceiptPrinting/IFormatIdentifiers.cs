/*
 * Turns a receipt's asset entries into printable identifier text.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting
{
  public interface IFormatIdentifiers
  {
    string GetItemIdentifiers(AssetEntryBase[] assets, int maxIdentifierLength, ITemplateTag templateTag);
  }
}
