/*
 * Modal wrapper that exposes a single searchable list component.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISearchableListAdapter : IModalAdapter
{
    ISearchableListComponentAdapter SearchableListComponent { get; }
}
