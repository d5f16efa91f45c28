namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// An action step that checks assets online, so it shows a warning while the network is offline.
/// </summary>
public interface IOnlineAssetValidationAdapter : IActionAdapter, IRequireNetworkConnectivity
{
}
