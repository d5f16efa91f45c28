/*
 * Secondary workflow step that hosts a single searchable list component.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISecondarySearchableListAdapter : ISecondaryWorkflowAdapter
{
    ISearchableListComponentAdapter SearchableListComponent { get; }
}
