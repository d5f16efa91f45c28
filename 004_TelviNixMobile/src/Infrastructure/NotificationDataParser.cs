/*
 * Reads a push notification's string dictionary. It works out the channel from MessageType,
 * returns raw values by key, and builds display text from a localized template filled with values
 * from the same dictionary. The constructor first flattens an order's JSON into top-level keys
 * such as OrderNumber and DeliverTo, so templates can use them as tokens. The dictionary is kept
 * by reference, so this flattening also changes the caller's dictionary.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Extensions;
using System.Text.RegularExpressions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Infrastructure
{
    public class NotificationDataParser
    {
        private readonly IDictionary<string, string> data;

        public NotificationDataParser(IDictionary<string, string> data)
        {
            this.data = data;
            ApplyCustomDataProcessing();
        }

        private void ApplyCustomDataProcessing()
        {
            var messageType = ParseNotificationChannel();
            // Only the key that matches the channel is read, so an UrgentOrder entry on an Orders
            // message is ignored.
            if (messageType == TransientNotificationChannels.UrgentOrders && data.ContainsKey("UrgentOrder"))
            {
                var order = data["UrgentOrder"].DeserializeToObject<PushedOrderDetails>();
                AddOrUpdateOrder(order);
            }

            if (messageType == TransientNotificationChannels.Orders && data.ContainsKey("Order"))
            {
                var order = data["Order"].DeserializeToObject<PushedOrderDetails>();
                AddOrUpdateOrder(order);
            }
        }

        /// <summary>
        /// Keys of the same name are overwritten; TruckId is stored as text and UserNotified is not
        /// copied.
        /// </summary>
        private void AddOrUpdateOrder(PushedOrderDetails order)
        {
            AddOrUpdate("OrderNumber", order.OrderNumber);
            AddOrUpdate("TripNumber", order.TripNumber);
            AddOrUpdate("TruckId", order.TruckId.ToString());
            AddOrUpdate("DeliverTo", order.DeliverTo);
            AddOrUpdate("Address", order.Address);
        }

        private void AddOrUpdate(string key, string value)
        {
            data[key] = value;
        }

        public TransientNotificationChannels ParseNotificationChannel()
        {
            if (!data.ContainsKey("MessageType"))
            {
                return TransientNotificationChannels.Unknown;
            }

            var typeString = data["MessageType"];
            if (typeString.DoesNotHaveValue())
            {
                return TransientNotificationChannels.Unknown;
            }

            // Matching is by exact enum member name: "Orders" maps to Orders, while "orders" or a
            // number such as "1" gives Unknown.
            if (Enum.IsDefined(typeof(TransientNotificationChannels), typeString))
            {
                return (TransientNotificationChannels) Enum.Parse(typeof(TransientNotificationChannels), typeString);
            }

            return TransientNotificationChannels.Unknown;
        }

        public string? ParseData(string dataKey)
        {
            if (data.None() || !data.ContainsKey(dataKey))
            {
                return null;
            }

            return data[dataKey];
        }

        /// <summary>
        /// Looks up the resource named by the value under localizationDataKey and fills its {Token}
        /// placeholders from the dictionary. It returns the value under fallbackValueDataKey, or
        /// null, whenever the key, the resource or any token's value is missing. Example: template
        /// "Order {OrderNumber} to {DeliverTo}" with OrderNumber = 42 and DeliverTo = Depot gives
        /// "Order 42 to Depot"; without a DeliverTo entry the fallback is returned instead.
        /// </summary>
        public string? ParseText(string localizationDataKey, string fallbackValueDataKey)
        {
            var resourceKey = data.ContainsKey(localizationDataKey) ? data[localizationDataKey] : null;
            var fallbackValue = data.ContainsKey(fallbackValueDataKey) ? data[fallbackValueDataKey] : null;

            if (resourceKey.DoesNotHaveValue())
            {
                //localization data missing, revert fallback value
                return fallbackValue;
            }

            var resourceTemplate = LocalizableStrings.ResourceManager.GetString(resourceKey);
            if (resourceTemplate.DoesNotHaveValue())
            {
                //localization data missing, revert fallback value
                return fallbackValue;
            }

            var templateTokens = ParseTokens(resourceTemplate).ToList();
            if (templateTokens.Any() && data.None())
            {
                return fallbackValue;
            }

            foreach (var templateToken in templateTokens)
            {
                if (!data.ContainsKey(templateToken))
                {
                    //localization data missing, revert fallback value
                    return fallbackValue;
                }

                // Replace swaps every occurrence of the placeholder, so a token repeated in the
                // template is filled everywhere at once.
                resourceTemplate = resourceTemplate.Replace("{" + templateToken + "}", data[templateToken]);
            }

            return resourceTemplate;
        }

        private static IEnumerable<string> ParseTokens(string resource)
        {
            // A lazy match between lookarounds yields each name inside braces without the braces,
            // e.g. "{A} and {B}" gives A, then B.
            var regex = new Regex("(?<=\\{)(.*?)(?=\\})");
            var matches = regex.Matches(resource);
            foreach (Match match in matches)
            {
                yield return match.Value;
            }
        }
    }
}
