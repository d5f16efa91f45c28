/*
 * Order statuses offered for choice: undelivered, delivered or cancelled.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public enum OrderStatusOption
    {
        Undelivered,
        Delivered,
        Cancelled,
    }
}
