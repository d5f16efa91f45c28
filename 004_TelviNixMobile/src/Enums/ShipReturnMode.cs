/*
 * Two-way mode choosing between shipping and returning; Ship is zero.
 */
namespace TelviNix.Mobile.Enums;

public enum ShipReturnMode
{
    Ship,
    Return
}
