/*
 * Delivery direction, where ShipAndReturn is its own value rather than a flag combination.
 */
namespace TelviNix.Mobile.Enums;

public enum DeliveryDirection
{
    Ship,
    Return,
    ShipAndReturn
}
