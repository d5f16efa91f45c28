/*
 * Stores the order carried in a push notification's custom data into preferences, and the
 * payload's channel decides where it goes. Urgent orders and normal orders each have their own
 * slot, and any other channel is ignored.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Infrastructure
{
    public class NotificationDataHandler
    {
        private readonly IPreferencesManager preferencesManager;

        public NotificationDataHandler(IPreferencesManager preferencesManager)
        {
            this.preferencesManager = preferencesManager;
        }

        public void HandleCustomPayload(IDictionary<string, string> data)
        {

            // Constructing the parser also copies the order's fields into the given dictionary as
            // top-level keys.
            var dataParser = new NotificationDataParser(data);
            var channel = dataParser.ParseNotificationChannel();
            switch (channel)
            {
                case TransientNotificationChannels.UrgentOrders:
                    HandleUrgentOrders(dataParser);
                    break;
                case TransientNotificationChannels.Orders:
                    HandleOrders(dataParser);
                    break;
            }
        }

        private void HandleUrgentOrders(NotificationDataParser dataParser)
        {
            // Assigning the property replaces any urgent order stored earlier; normal orders go to
            // a separate slot below.
            var orderDetails = dataParser.ParseData("UrgentOrder").DeserializeToObject<PushedOrderDetails>();
            preferencesManager.UrgentOrder = orderDetails;
        }

        private void HandleOrders(NotificationDataParser dataParser)
        {
            var orderDetails = dataParser.ParseData("Order").DeserializeToObject<PushedOrderDetails>();
            preferencesManager.PushedOrder = orderDetails;
        }
    }
}
