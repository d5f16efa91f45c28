namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// A menu entry that the screen enables only while ShouldEnableMenuItem returns true.
/// </summary>
public class ConditionalMenuItem
{
    public string Label { get; set; }
    public Action MenuAction { get; set; }
    public Func<bool> ShouldEnableMenuItem { get; set; }
}
