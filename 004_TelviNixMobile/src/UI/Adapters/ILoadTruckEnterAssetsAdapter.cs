/*
 * Load truck asset entry view. It embeds an optional line item grid and takes scan, add-product
 * and review callbacks.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ILoadTruckEnterAssetsAdapter : IActionAdapter
{
    ILoadItemsGridComponentAdapter? LoadItemsGridComponent { get; }
    Action? ReviewItems { set; }
    Func<Task>? Scan { set; }
    string? LastAddedAssetIdentifier { set; }
    Func<Task>? AddProduct { set; }
}
