/*
 * Modal asking whether a product code should be shipped or returned, with one callback for each
 * choice.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IChooseShipOrReturnAdapter : IModalAdapter
{
    string ProductCodeName { set; }
    string ProductCodeDescription { set; }
    Action ShipClicked { set; }
    Action ReturnClicked { set; }
}
