/*
 * Reuses all of the order-trip conversion and scan behavior and replaces only the data source,
 * with OrderAllStatusesTripSearchDataSource.
 */
using TelviNix.Mobile.Data.DataSources;

namespace TelviNix.Mobile.UI.Controllers.Search
{
    public class OrderAllStatusesTripSearchController : OrderTripSearchController
    {
        public OrderAllStatusesTripSearchController()
        {
            DataSource = new OrderAllStatusesTripSearchDataSource();
        }
    }
}
