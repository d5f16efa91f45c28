/*
 * Confirmation view contract that adds one write-only list of action summary items.
 */
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Adapters;

public interface IMaintenanceConfirmationAdapter : IActionAdapter
{
    List<ActionSummaryItem>? SummaryData { set; }
}
