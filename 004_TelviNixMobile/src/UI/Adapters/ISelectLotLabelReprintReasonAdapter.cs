/*
 * Lot label reprint reason step built on a searchable list component.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectLotLabelReprintReasonAdapter : ISecondaryWorkflowAdapter
{
    ISearchableListComponentAdapter SearchableListComponent { get; }
}
