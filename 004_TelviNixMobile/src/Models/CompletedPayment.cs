/*
 * Turns each payment on a finished delivery into a stored record tagged with trip, order, holder,
 * user and server, and gives the trip-based section title used to list these records. The public
 * CreateFrom reads the shared values from the action once, then the private overload stamps them
 * onto a copy of each payment.
 */
using Newtonsoft.Json;
using System.IO.Compression;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Models
{
    public class CompletedPayment : Payment, ICachable
    {
        public string StoredPath { get; set; }
        public int UserId { get; set; }
        public string BaseServerUrl { get; set; }
        public DateTime Finished { get; set; }
        public string TripNumber { get; set; }
        public string OrderNumber { get; set; }
        public string HolderName { get; set; }
        public string HolderStr { get; set; }

        public static IEnumerable<CompletedPayment> CreateFrom(DeliveryAction deliveryAction)
        {
            // With no payments an empty sequence is returned before any State lookup below.
            if (deliveryAction.Payments.None())
                return Enumerable.Empty<CompletedPayment>();

            var userId = deliveryAction.State.UserId;
            var baseServerUrl = deliveryAction.State.ServerConfig.BaseUrl;
            var finished = deliveryAction.Finished;
            // The trip number comes from the action's OrderTrip data and is null when none is
            // attached.
            var tripNumber = deliveryAction.GetActionData<OrderTrip>(ActionDataType.OrderTrip)?.TripNumber;
            var orderNumber = deliveryAction.OrderNumber;
            var holderName = deliveryAction.Holder?.DisplayName;
            var holderStr = deliveryAction.Holder?.MId;

            // Select is deferred, so the records are built only when the result is enumerated, and
            // each enumeration builds new objects.
            return deliveryAction.Payments.Select(p => CreateFrom(p, userId, baseServerUrl, finished, tripNumber, orderNumber, holderName, holderStr));
        }

        /// <summary>
        /// Only PaymentMethod, MonetaryAmount, CheckNumber and Notes are copied from the payment;
        /// other Payment members keep their defaults.
        /// </summary>
        private static CompletedPayment CreateFrom(Payment payment, int userId, string baseServerUrl, DateTime finished, string tripNumber, string orderNumber, string holderName, string holderStr)
        {
            return new CompletedPayment
            {
                PaymentMethod = payment.PaymentMethod,
                MonetaryAmount = payment.MonetaryAmount,
                CheckNumber = payment.CheckNumber,
                Notes = payment.Notes,
                TripNumber = tripNumber,
                OrderNumber = orderNumber,
                HolderName = holderName,
                HolderStr = holderStr,
                UserId = userId,
                BaseServerUrl = baseServerUrl,
                Finished = finished,
            };
        }

        /// <summary>
        /// Uses the trip number as the title when it is non-empty; a null payment or a null or
        /// empty trip falls back to the localized no-trip label.
        /// </summary>
        public static string GetSectionTitle(CompletedPayment payment)
        {
            return payment?.TripNumber?.Length > 0
                ? payment.TripNumber
                : LocalizableStrings.NoTrip;
        }
    }
}
