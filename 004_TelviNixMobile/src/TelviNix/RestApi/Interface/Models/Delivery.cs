/*
 * Posts a completed delivery to /deliveries with an untyped response. It carries the order and
 * trip, the assets, hard goods, containers and service items handed over, the customer, origin
 * location and truck, the user entry start and end times, form entries and positions, the
 * signature, receipt email and print content, difference reason codes, a media association id,
 * carrier details, per-line prices in three lists, record totals and payments. The constructor
 * starts every list and array empty; Assets, DifferenceReasonCodes and the single-value members
 * stay null until set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.RestApi.Interface.Models
{
    [Route("/deliveries", "POST")]
    public class Delivery : IReturn<object>, IRecordCreationRequest
    {
        /// <summary>
        /// Arrays get length-zero instances and lists get empty lists, so code reading a new
        /// delivery can loop over them without null checks.
        /// </summary>
        public Delivery()
        {
            HardGoods = new List<HardGood>();
            Containers = new List<DeliveryContainer>();
            DynamicFormEntries = new DynamicFormEntry[0];
            Geolocations = new Geolocation[0];
            AssetLineItemPrices = new List<DeliveryAssetLineItemPrice>();
            HardGoodLineItemPrices = new List<DeliveryHardGoodLineItemPrice>();
            ServiceItemLineItemPrices = new List<DeliveryServiceItemLineItemPrice>();
            RecordPayments = new List<RecordPayment>();
            ServiceItems = new List<RecordServiceItem>();
        }

        public string OrderNumber { get; set; }
        /// <summary>
        /// Sent beside the plain OrderNumber string; this form holds the order number as a
        /// ScannableValue.
        /// </summary>
        public ScannableValue OrderNumberScannable { get; set; }
        public ScannableValue PONumber { get; set; }
        public string TripNumber { get; set; }
        public DeliveryAssetCollection Assets { get; set; }
        public List<HardGood> HardGoods { get; set; }

        [DataMember(Order = 2)]
        public List<DeliveryContainer> Containers { get; set; }

        public DeliveryCustomerRequest Customer { get; set; }
        public DeliveryLocation OriginLocation { get; set; }
        public DeliveryTruck Truck { get; set; }
        public string Notes { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
        public SignatureInformation Signature { get; set; }
        public string ReceiptEmailAddress { get; set; }
        public string FormattedPrintContent { get; set; }
        /// <summary>
        /// The constructor does not set this, so it is null unless a caller assigns it.
        /// </summary>
        public IEnumerable<DifferenceReasonCodeData> DifferenceReasonCodes { get; set; }
        public Guid? MediaAssociationId { get; set; }
        public CarrierInfo CarrierInfo { get; set; }

        public List<DeliveryAssetLineItemPrice> AssetLineItemPrices { get; set; }
        public List<DeliveryHardGoodLineItemPrice> HardGoodLineItemPrices { get; set; }
        public List<DeliveryServiceItemLineItemPrice> ServiceItemLineItemPrices { get; set; }
        /// <summary>
        /// Whole-record totals, kept apart from the per-line prices in the three line item lists
        /// above.
        /// </summary>
        public DeliveryRecordPrice Price { get; set; }
        public List<RecordPayment> RecordPayments { get; set; }
        public List<RecordServiceItem> ServiceItems { get; set; }
        /// <summary>
        /// Marks that this post completes a delivery that was paused earlier.
        /// </summary>
        public bool CompletingPausedDelivery { get; set; }
    }
}
