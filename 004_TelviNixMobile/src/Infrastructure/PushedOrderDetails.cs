/*
 * Order details sent in a push notification as JSON; the parser copies every field except
 * UserNotified into the notification data.
 */
namespace TelviNix.Mobile.Infrastructure
{
    public class PushedOrderDetails
    {
        public string OrderNumber { get; set; }
        public string TripNumber { get; set; }
        public string DeliverTo { get; set; }
        public string Address { get; set; }
        public int TruckId { get; set; }
        public bool UserNotified { get; set; }
    }
}
