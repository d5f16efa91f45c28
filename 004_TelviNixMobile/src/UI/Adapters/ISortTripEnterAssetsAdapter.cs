/*
 * Trip sort entry screen that needs connectivity, with a load items grid plus scan, key-in, pause,
 * add-line-item and review callbacks. Grouping and hard-goods split mode each have a switch
 * callback and a settable menu title, and pick-all-hard-goods has an enable flag.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISortTripEnterAssetsAdapter : IActionAdapter, IRequireNetworkConnectivity
{
    ILoadItemsGridComponentAdapter LoadItemsGridComponent { get; }
    Func<Task> AddLineItem { set; }
    Func<Task> SwitchGrouping { set; }
    Func<Task> SwitchHardGoodsSplitMode { set; }
    string SwitchGroupingMenuTitle { set; }
    string SwitchHardGoodsSplitModeMenuTitle { set; }
    Func<Task> ReviewLineItems { set; }
    Func<Task> Scan { set; }
    Func<Task> KeyIn { set; }
    Action Pause { set; }
    string LastAddedAssetIdentifier { set; }
    Func<Task> PickAllHardGoods { set; }
    bool EnablePickAllHardGoods { set; }
}
