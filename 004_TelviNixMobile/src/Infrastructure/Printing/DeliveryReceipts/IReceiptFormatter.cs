/*
 * Contract that formats a receipt into a sequence of print jobs and exposes minimum and maximum
 * font scale values.
 */
using System.Collections.Generic;
namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts
{
    public interface IReceiptFormatter
    {
        int MinimumFontScale { get; }
        int MaximumFontScale { get; }
        IEnumerable<PrintJob> Format(Receipt receipt);
    }
}
