/*
 * View for searching assets by scan or key-in, with the results shown in an asset search
 * component.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IAssetSearchAdapter : IActionAdapter
{
    Func<Task> Scan { set; }
    Func<Task> KeyIn { set; }
    IAssetSearchComponentAdapter AssetSearchComponent { get; }
}
