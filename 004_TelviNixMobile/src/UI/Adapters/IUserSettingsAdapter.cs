/*
 * User settings modal with searchable rows for working location, inventory location and route,
 * flags to hide the last two, and a scan callback.
 */
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IUserSettingsAdapter : IModalAdapter, IRequireNetworkConnectivity
    {
        ISearchableRowComponentAdapter WorkingLocationRow { get; }
        ISearchableRowComponentAdapter InventoryLocationRow { get; }
        ISearchableRowComponentAdapter RouteRow { get; }

        Func<Task> Scan { set; }

        bool ShowInventoryLocationRow { set; }
        bool ShowRouteRow { set; }
    }
}
