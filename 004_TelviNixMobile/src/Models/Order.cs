using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A delivery order on a trip.
    /// </summary>
    public class Order : BaseOrder
    {
        public int DeliverFromLocationId { get; set; }
        public byte? DeliverySequence { get; set; }
        public string DocumentTypeDescription { get; set; }
        public string ReleaseNumber { get; set; }
        public string PaymentTerms { get; set; }
        public DateTime PlannedDeliveryDate { get; set; }
        public string DeliveryMethod { get; set; }
        public string LocationComments { get; set; }
        public bool IsOrderForAssetsNotReadyForSale { get; set; }
        public bool IsPriceAdjustmentAllowed { get; set; }
        public string CarrierName { get; set; }
        public string CarrierTaxId { get; set; }
        public string CompanyTaxId { get; set; }
        public bool ShouldTransferBeAutomaticallyAccepted { get; set; }

        /// <summary>
        /// Identifier of the selling point (truck or location) printed on the receipt.
        /// </summary>
        public string SalesPointIdentifier { get; set; }

        /// <summary>
        /// Running delivery number of the selling point, set once per order.
        /// </summary>
        public int? DeliveryCounter { get; set; }

        /// <summary>
        /// Whether the payment of a cash order was received; null until the driver says.
        /// </summary>
        public bool? IsCashReceived { get; set; }

        /// <summary>
        /// Reservation state, kept on the device only.
        /// </summary>
        [JsonIgnore] public int ReservedQuantity { get; set; }
        [JsonIgnore] public bool ReserveComplete { get; set; }
        [JsonIgnore] public bool IsReserveForOrder { get; set; }
        [JsonIgnore] public decimal? DistanceFromDevice { get; set; }

        /// <summary>
        /// Any order not entered manually counts as planned.
        /// </summary>
        [JsonIgnore]
        public bool IsPlanned => !IsManuallyEntered;

        [JsonIgnore]
        public string DeliveryCounterFormatted => DeliveryCounter?.ToString() ?? string.Empty;

        /// <summary>
        /// The search list priority shown for an order priority; Standard shows as Normal.
        /// </summary>
        public static SearchItemPriority MapToSearchItemPriority(OrderPriority priority) => priority switch
        {
            OrderPriority.Urgent => SearchItemPriority.Urgent,
            OrderPriority.High => SearchItemPriority.High,
            OrderPriority.Low => SearchItemPriority.Low,
            _ => SearchItemPriority.Normal
        };

        /// <summary>
        /// The word shown for a priority other than Standard; null for Standard, which shows none.
        /// </summary>
        public static string GetVerbiageForPriority(OrderPriority priority) => priority switch
        {
            OrderPriority.Urgent => LocalizableStrings.PriorityUrgent,
            OrderPriority.High => LocalizableStrings.PriorityHigh,
            OrderPriority.Low => LocalizableStrings.PriorityLow,
            _ => null
        };

        /// <summary>
        /// Asks the server for the next delivery counter of the current inventory location (or
        /// else truck) and puts it on the order. Item1 tells success, Item2 the message to show
        /// when it failed.
        /// </summary>
        public async Task<(bool, string)> SetPodDeliveryCounter()
        {
            var authenticationSession = IoC.Resolve<IPreferencesManager>().AuthenticationSession;
            var location = authenticationSession?.InventoryLocation ?? authenticationSession?.Truck;
            if (location == null)
            {
                return (false, LocalizableStrings.FailedToGetNextDeliveryCounter);
            }

            var response = await IoC.Resolve<LocationsService>().SetNextDeliveryCounter(location.TId);
            if (response.IsInvalid)
            {
                return (false, response.ErrorMsg.ValueOr(LocalizableStrings.FailedToGetNextDeliveryCounter));
            }

            DeliveryCounter = IoC.Resolve<ICustomInfoRepository>()
                .GetByItemIdAndTypeId(location.TId, CustomInfo.KnownTypes.DeliveryCounter)
                .FirstOrDefault()?.IntegerValue;

            return DeliveryCounter.HasValue
                ? (true, null)
                : (false, LocalizableStrings.FailedToGetNextDeliveryCounter);
        }
    }
}
