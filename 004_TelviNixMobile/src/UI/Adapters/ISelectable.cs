namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// A list row whose selection the controller toggles.
/// </summary>
public interface ISelectable
{
    bool IsSelected { get; set; }
}
