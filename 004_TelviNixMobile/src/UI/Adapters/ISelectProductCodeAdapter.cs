namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// Action step for choosing a product code from a searchable list, with voice entry.
/// </summary>
public interface ISelectProductCodeAdapter : ICommonSearchableListAdapter, IVoiceEntrySupportedAdapter
{
}
