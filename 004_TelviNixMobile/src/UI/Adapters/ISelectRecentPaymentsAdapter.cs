/*
 * Recent payments selection screen: eligible payments go in, SelectedPayments reads the picks and
 * OnSelectionChanged signals changes.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectRecentPaymentsAdapter : IActionAdapter
{
    MessageWithDetails Instructions { set; }
    List<CompletedPayment> EligiblePayments { set; }
    List<CompletedPayment> SelectedPayments { get; }
    Action OnSelectionChanged { set; }
}
