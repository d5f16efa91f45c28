/*
 * Tappable row showing a label, the selected text and optional secondary lines, with flags for the
 * required indicator, disabled state and visibility.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISearchableRowComponentAdapter
{
    string Label { set; }
    string SelectedText { set; }
    Func<Task> RowClicked { set; }
    bool ShowLabel { set; }
    bool ShowRequiredIndicator { set; }
    bool Disabled { set; }
    bool Visible { set; }
    List<string> SecondaryText { set; }
}
