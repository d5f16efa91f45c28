/*
 * Lot selection screen that needs connectivity, with rack info entry, three date filter slots, a
 * fully-printed-lots toggle and the lot list. Date filter choices go to OnValidDateFilterSelected,
 * which returns a bool, and SelectDateFilter sets a filter from code. The chosen lot, which may be
 * null, is read through SelectedLot.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectLotAdapter : IActionAdapter, IRequireNetworkConnectivity
{
    IEnterRackInfoComponentAdapter EnterRackInfoComponent { get; }
    Func<Task> Scan { set; }
    bool ShowRackFilters { set; }
    DateFilter FirstDateFilter { set; }
    DateFilter SecondDateFilter { set; }
    DateFilter ThirdDateFilter { set; }
    Func<DateFilter, Task<bool>> OnValidDateFilterSelected { set; }
    void SelectDateFilter(DateFilter dateFilter);
    bool ShowFullyPrintedLots { set; }
    Func<bool, Task> OnShowFullyPrintedLotsClicked { set; }
    List<PrintableLot> Lots { set; }
    PrintableLot? SelectedLot { get; }
    Action OnSelectionChanged { set; }
    Func<Task> ReloadLots { set; }
    Func<Task> ResetSelections { set; }
    void DeselectAll();
}
