/*
 * Which directions asset entry allows: ship, return, both, or direction ignored.
 */
namespace TelviNix.Mobile.UI.Controllers.Options
{
    public enum AssetEntryMode
    {
        IgnoreDirection,
        ShipAndReturn,
        ShipOnly,
        ReturnOnly
    }
}
