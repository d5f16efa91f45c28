using System;
using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Posts the assets filled for a customer and handed over, with the customer's signature.
    /// </summary>
    [Route("/records/fillforcustomer", "POST")]
    public class FillForCustomer : IReturn<RecordSyncResponse>, IRecordCreationRequest
    {
        public DeliveryCustomerRequest Customer { get; set; }
        public FillForCustomerAssetCollection Assets { get; set; }
        public ScannableValue OrderNumberScannable { get; set; }
        public ScannableValue PONumber { get; set; }
        public FillForCustomerLocation OriginLocation { get; set; }
        public FillForCustomerTruck Truck { get; set; }
        public string Notes { get; set; }
        public SignatureInformation Signature { get; set; }
        public string ReceiptEmailAddress { get; set; }
        public string FormattedPrintContent { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
    }

    public class FillForCustomerAssetCollection
    {
        public List<HandoffTaggedAsset> Tagged { get; set; }
    }

    public class FillForCustomerLocation
    {
        public int TId { get; set; }
    }

    public class FillForCustomerTruck
    {
        public int TId { get; set; }
    }

    [Route("/orders/pending/{ordernumber}/deliverydetails", "GET")]
    public class PendingOrderDeliveryDetailsRequest : IReturn<PendingOrderDeliveryDetailsResult>
    {
        public string OrderNumber { get; set; }
    }

    /// <summary>
    /// A pending order with the lines to deliver.
    /// </summary>
    public class PendingOrderDeliveryDetailsResult : OrderBasicResult
    {
    }
}
