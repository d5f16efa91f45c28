/*
 * Grid of load line items. Logic sets the items, the ordered and actual totals and the display
 * flags, and supplies callbacks for selecting items and for completing them by swiping.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ILoadItemsGridComponentAdapter
{
    IEnumerable<LoadLineItem>? LineItems { set; }
    Func<LoadLineItem, Task>? LineItemSelected { set; }
    bool EditEnabled { set; }
    #region "Swiping to complete items"
    bool SwipeEnabled { set; }
    string? SwipeItemText { set; }
    Func<LoadLineItem, Task>? SetHardGoodsCompleted { set; }
    #endregion "Swiping to complete items"
    #region "Showing Reason Codes"                  
    bool ShowReasonCode { set; }
    #endregion "Showing Reason Codes"
    string? OrderedLabel { set; }
    decimal OrderedTotal { set; }
    decimal ActualTotal { set; }
    /// <summary>
    /// Predicate the grid can call for each item to decide whether that item may be swiped to
    /// complete.
    /// </summary>
    Func<LoadLineItem, bool>? CanSwipeToComplete { set; }
    #region "Sections"
    bool GroupInSections { set; }
    /// <summary>
    /// Lets logic hide the ordered information from code after the grid is shown.
    /// </summary>
    void HideOrderInfo();
    #endregion
}
