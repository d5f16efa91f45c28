/*
 * Confirmation screen for a vendor receive, shown as a list of summary items.
 */
using System.Collections.Generic;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IVendorReceiveConfirmationAdapter : IActionAdapter
    {
        List<ActionSummaryItem> SummaryData { set; }
    }
}
