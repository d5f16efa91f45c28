/*
 * Reusable searchable list. The controller sets the items, placeholder, filter input, maximum
 * length and flags, and receives picks through the async ItemSelected callback. Scanning is a
 * separate callback that sits alongside DisableScan.
 */
using TelviNix.Mobile.Infrastructure;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISearchableListComponentAdapter
{
	string PlaceholderText { set; }
	List<SearchItem> Items { set; }
	Input<string> FilterText { set; }
	bool ShowItems { set; }
	void ScrollItemsToTop();
	void DeselectItems();
	Func<SearchItem, Task> ItemSelected { set; }
	SearchItem SelectedItem { set; }
	Func<Task> ScanItem { set; }
	bool DisableScan { set; }
	bool Disabled { set; }
	int MaxLength { set; }
	bool ShowSearch { set; }
}
