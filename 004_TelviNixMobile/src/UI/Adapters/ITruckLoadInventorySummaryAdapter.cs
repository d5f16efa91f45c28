/*
 * View contract for a truck load inventory summary: the controller pushes text and visibility and
 * hands over async callbacks the view runs for adding to inventory and printing.
 */
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface ITruckLoadInventorySummaryAdapter : IActionAdapter
    {
        Func<Task> AddToInventoryAsync { set; }
        Func<Task> PrintInventory { set; }
        string WarningMessage { set; }
        string TruckName { set; }

        ITruckLoadInventorySummaryGridComponentAdapter TruckLoadInventorySummaryGridComponentAdapter { get; }
        bool ShowSummaryComponentAndToolbar { set; }
    }
}
