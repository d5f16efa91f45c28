using System;
using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.Request;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Posts the assets received from a vendor against a purchase order.
    /// </summary>
    [Route("/records/vendorreceive", "POST")]
    public class CreateVendorReceiveRecord : IReturn<RecordSyncResponse>, IRecordCreationRequest
    {
        public ExistingLocationIdentity Location { get; set; }
        public OwnershipExistsRequest Ownership { get; set; }
        public string PurchaseOrder { get; set; }
        public string LotNumber { get; set; }
        public VendorReceiveEnteredAssetCollection Assets { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
    }

    public class VendorReceiveEnteredAssetCollection
    {
        public List<VendorReceiveEnteredAsset> Tagged { get; set; }
    }

    /// <summary>
    /// A received asset; the custom properties describe an asset the server does not know yet.
    /// </summary>
    public class VendorReceiveEnteredAsset
    {
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public ProductCodeExistsRequest ProductCode { get; set; }
        public int? OwnerHolderId { get; set; }

        /// <summary>
        /// A date without time of day, as yyyy-MM-dd.
        /// </summary>
        public string ExpirationDate { get; set; }
        public AssetVolumeEntry Volume { get; set; }
        public VariableMeasurement VariableVolume { get; set; }
        public VariableMeasurement VariableWeight { get; set; }
        public List<CustomAssetProperty> CustomProperties { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    /// <summary>
    /// Posts the cash and check totals of payments collected on trips, with the printed receipt.
    /// </summary>
    [Route("/records/recentpayments", "POST")]
    public class CreateRecentPaymentsRecord : IReturn<RecordSyncResponse>, IRecordCreationRequest
    {
        public LocationReference DeliveredFrom { get; set; }
        public string[] TripNumbers { get; set; }
        public decimal CashTotal { get; set; }
        public decimal CheckTotal { get; set; }
        public string Currency { get; set; }
        public string FormattedPrintContent { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
    }
}
