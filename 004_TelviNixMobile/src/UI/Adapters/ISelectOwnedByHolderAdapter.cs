namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// Action step for choosing the holder that owns the assets, with voice entry.
/// </summary>
public interface ISelectOwnedByHolderAdapter : ICommonSearchableListAdapter, IVoiceEntrySupportedAdapter
{
}
