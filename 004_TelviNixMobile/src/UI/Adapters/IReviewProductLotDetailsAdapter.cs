/*
 * Product lot detail screen that needs network connectivity and receives its lot fields as display
 * strings plus a list of ramp lots.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IReviewProductLotDetailsAdapter : IActionAdapter, IRequireNetworkConnectivity
{
    string LotNumber { set; }
    string AssetFamily { set; }
    string DateOpened { set; }
    string CreatedByUser { set; }
    List<RampLotInfo> RampLots { set; }
}
