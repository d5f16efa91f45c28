/*
 * Asset entry screen for unloading a truck: a load items grid, callbacks for add, review, scan and
 * key-in, and the last added identifier.
 */
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IUnloadTruckEnterAssetsAdapter : IActionAdapter, IRequireNetworkConnectivity
    {
        ILoadItemsGridComponentAdapter LoadItemsGridComponent { get; }
        Func<Task> AddProduct { set; }
        Func<Task> ReviewItems { set; }
        Func<Task> Scan { set; }
        Func<Task> KeyIn { set; }
        string LastAddedAssetIdentifier { set; }
    }
}
