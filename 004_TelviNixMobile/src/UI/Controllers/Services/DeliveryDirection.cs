/*
 * Direction of a delivery item: ship, return or transfer.
 */
namespace TelviNix.Mobile.UI.Controllers.Services
{
    public enum DeliveryDirection
    {
        Ship,
        Return,
        Transfer
    }
}
