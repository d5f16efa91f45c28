namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// Action step whose searchable list looks items up online, so it warns while offline.
/// </summary>
public interface IOnlineSearchableListAdapter : ICommonSearchableListAdapter, IRequireNetworkConnectivity
{
}
