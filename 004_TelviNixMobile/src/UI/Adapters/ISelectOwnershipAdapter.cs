namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// Action step for choosing the ownership from a searchable list, with voice entry.
/// </summary>
public interface ISelectOwnershipAdapter : ICommonSearchableListAdapter, IVoiceEntrySupportedAdapter
{
}
