using System;
using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.Request;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Posts a complaint about full or empty assets; the complaint action names the kind.
    /// </summary>
    [Route("/records/complaint", "POST")]
    public class CreateComplaintRecord : IReturn<RecordSyncResponse>, IRecordCreationRequest
    {
        public ComplaintActionIdentity ComplaintType { get; set; }
        public ExistingLocationIdentity Location { get; set; }
        public ComplaintAssetCollection Assets { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
    }

    public class ComplaintActionIdentity
    {
        public int TId { get; set; }
    }

    public class ComplaintAssetCollection
    {
        public List<ComplaintEnteredAsset> Tagged { get; set; }
        public List<ComplaintNotScannedAsset> NonHolderNotScanned { get; set; }
    }

    public class ComplaintEnteredAsset
    {
        public int? TId { get; set; }
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public ProductCodeExistsRequest ProductCode { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    public class ComplaintNotScannedAsset
    {
        public ProductCodeExistsRequest ProductCode { get; set; }
        public int Quantity { get; set; }
        public string BillingCode { get; set; }
        public Geolocation Geolocation { get; set; }
    }
}
