/*
 * Not-scanned line item selection step. The controller sets the items, instructions and button
 * text and reads SelectedLineItem, and OnSelectionChanged signals changes.
 */
using CommunityToolkit.Maui.Core;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectNotScannedLineItemAdapter : ISecondaryWorkflowAdapter
{
    IEnumerable<OrderLineItem> LineItems { set; }
    Action OnSelectionChanged { set; }
    OrderLineItem SelectedLineItem { get; }
    Func<Task> ButtonClicked { set; }
    bool ShowComments { set; }
    string Instructions { set; }
    string ButtonText { set; }
}
