/*
 * Two-state mode choosing ship or return, with numeric values pinned explicitly at 0 and 1.
 */
namespace TelviNix.Mobile.UI.Controllers
{
    public enum ShipReturnMode
    {
        Ship = 0,
        Return = 1
    }
}
