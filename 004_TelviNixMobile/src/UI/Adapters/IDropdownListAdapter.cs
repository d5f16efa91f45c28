namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// Dropdown list screen that accepts voice entry.
/// </summary>
public interface IDropdownListAdapter : IVoiceEntrySupportedAdapter
{
}
