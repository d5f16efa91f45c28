/*
 * Minimal view surface for printing delivery receipts: instructions, a print callback and the
 * print button's enabled state.
 */
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IPrintDeliveryReceiptsAdapter : IActionAdapter
    {
        string Instructions { set; }
        Func<Task> PrintDeliveryReceipt { set; }
        bool IsPrintButtonEnabled { set; }
    }
}
