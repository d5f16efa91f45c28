/*
 * Action view that wraps a single searchable list component.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ICommonSearchableListAdapter : IActionAdapter
{
    ISearchableListComponentAdapter SearchableListComponent { get; }
}
