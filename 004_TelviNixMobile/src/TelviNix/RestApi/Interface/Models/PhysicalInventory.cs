using System;
using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.Request;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Asks which assets a physical inventory audit expects at a location.
    /// </summary>
    [Route("/locations/{locationtid}/physicalinventoryaudit", "GET")]
    public class PhysicalInventoryAuditRequest : IReturn<QueryResult<PhysicalInventoryAuditAsset>>
    {
        public int? LocationTId { get; set; }
        public int? UseStateTId { get; set; }
        public int? AssetFamilyTId { get; set; }
        public int? AssetFamilyCollectionTId { get; set; }
    }

    /// <summary>
    /// An asset of the audit; Expected is false for one that is there but not expected, and unset
    /// counts as expected.
    /// </summary>
    public class PhysicalInventoryAuditAsset
    {
        public int AssetId { get; set; }
        public string TrackNum { get; set; }
        public string CrossRef { get; set; }
        public ProductCodeReference ProductCode { get; set; }
        public bool? Expected { get; set; }
        public int Quantity { get; set; }
    }

    /// <summary>
    /// Finds an asset by tag and checks it against the selections of the audit.
    /// </summary>
    [Route("/locations/{locationtid}/physicalinventoryaudit/assets/tags/{tag}", "GET")]
    public class ValidateAssetByTagForPhysicalInventory : IReturn<AssetQueryResult>
    {
        public string Tag { get; set; }
        public int? LocationTId { get; set; }
        public int? UseStateTId { get; set; }
        public int? AssetFamilyTId { get; set; }
        public int? AssetFamilyCollectionTId { get; set; }
        public bool IncludeContainerChildren { get; set; }
    }

    [Route("/locations/{locationtid}/physicalinventoryaudit/assets/serialnumbers/{serialnumber}", "GET")]
    public class ValidateAssetBySerialForPhysicalInventory : IReturn<AssetQueryResult>
    {
        public string SerialNumber { get; set; }
        public int? LocationTId { get; set; }
        public int? UseStateTId { get; set; }
        public int? AssetFamilyTId { get; set; }
        public int? AssetFamilyCollectionTId { get; set; }
        public bool IncludeContainerChildren { get; set; }
    }

    /// <summary>
    /// Posts the assets counted in a physical inventory audit.
    /// </summary>
    [Route("/records/physicalinventoryaudit", "POST")]
    public class CreatePhysicalInventoryAuditRecord : IReturn<RecordSyncResponse>, IRecordCreationRequest
    {
        public int LocationTId { get; set; }
        public int UseStateTId { get; set; }
        public int? AssetFamilyTId { get; set; }
        public int? AssetFamilyCollectionTId { get; set; }
        public PhysicalInventoryAuditEnteredAssetCollection Assets { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
    }

    public class PhysicalInventoryAuditEnteredAssetCollection
    {
        public List<PhysicalInventoryAuditEnteredAsset> Tagged { get; set; }
    }

    /// <summary>
    /// A counted asset; the product code was assigned by the system for an asset it knows.
    /// </summary>
    public class PhysicalInventoryAuditEnteredAsset
    {
        public int? TId { get; set; }
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public ProductCodeCreateRequest ProductCode { get; set; }
        public bool IsProductCodeSystemAssigned { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
    }
}
