/*
 * Payment totals screen that is fed separate cash and check payment lists and visibility flags;
 * every total arrives as an already formatted string.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IReviewPaymentTotalsAdapter : IActionAdapter
{
    List<CompletedPayment> CashPayments { set; }
    List<CompletedPayment> CheckPayments { set; }
    bool ShowCash { set; }
    bool ShowCheck { set; }
    string CashTotal { set; }
    string CheckTotal { set; }
    string GrandTotal { set; }
}
