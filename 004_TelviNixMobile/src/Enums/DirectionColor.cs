/*
 * Two colour keys, one for the ship direction and one for returns.
 */
namespace TelviNix.Mobile.Enums;

public enum DirectionColor
{
    Ship,
    Return
}
