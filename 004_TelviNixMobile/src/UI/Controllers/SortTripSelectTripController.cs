using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// The trip to sort, from the trips of the default location: the base's search and its Trip.
    /// </summary>
    public class SortTripSelectTripController : BaseSelectTripController<SortTripAction, SortTripSelectTripController>
    {
        public SortTripSelectTripController(ISelectTripAdapter adapter) : base(adapter)
        {
        }
    }
}
