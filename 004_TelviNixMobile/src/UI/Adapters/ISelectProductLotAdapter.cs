/*
 * Product lot picker that needs connectivity; picks are reported through ProductLotSelected, and a
 * selection can be preset.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectProductLotAdapter : IActionAdapter, IRequireNetworkConnectivity
{
    List<ProductLotInfo> ProductLots { set; }
    Action<ProductLotInfo> ProductLotSelected { set; }
    ProductLotInfo SelectedProductLot { set; }
}
