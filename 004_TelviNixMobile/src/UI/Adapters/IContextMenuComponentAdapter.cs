/*
 * Context menu component with cancel, delete and other actions, plus overflow items that can be
 * added at runtime. Show and Hide control when it is displayed.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IContextMenuComponentAdapter
{
    Action CancelClicked { set; }
    Func<Task> OtherClicked { set; }
    Func<Task> DeleteClicked { set; }
    string OtherText { set; }
    void Show();
    void Hide();
    void SetDeleteVisibility(bool visible);
    void AddOverflowMenuItem(string label, Action onclick);
    /// <summary>
    /// Adds a predicate that the view can check to decide whether this menu item is enabled.
    /// </summary>
    void AddOverflowMenuItem(string label, Action onclick, Func<bool> shouldEnableMenuItem);
}
