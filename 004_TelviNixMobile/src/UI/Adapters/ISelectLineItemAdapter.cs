/*
 * Line item selection step. The controller sets the items, instructions, button text, and price
 * and comment visibility, then reads SelectedLineItem; OnSelectionChanged signals changes, and the
 * next label can be switched to done.
 */
using CommunityToolkit.Maui.Core;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectLineItemAdapter : ISecondaryWorkflowAdapter
{
    IEnumerable<OrderLineItem> LineItems { set; }
    OrderLineItem SelectedLineItem { get; }
    Action OnSelectionChanged { set; }
    Func<Task> ButtonClicked { set; }
    bool ShowPrices { set; }
    bool ShowComments { set; }
    string Instructions { set; }
    string ButtonText { set; }
    void SetNextButtonLabelToDone();
}
