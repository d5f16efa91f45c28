using System;
using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.Request;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Posts the maintenance done on assets, at a location or at a customer; for a work order it
    /// carries the services and hard goods used and the customer's signature.
    /// </summary>
    [Route("/records/maintenance", "POST")]
    public class CreateMaintenanceRecord : IReturn<RecordSyncResponse>, IRecordCreationRequest
    {
        public ExistingLocationIdentity Location { get; set; }
        public ScannableCustomerEntry Customer { get; set; }
        public ScannableValue OrderNumberScannable { get; set; }
        public bool AutoAssignOrderNumber { get; set; }
        public string TripNumber { get; set; }
        public SubActionIdentity[] SubActions { get; set; }
        public MaintenanceEnteredAssetCollection Assets { get; set; }
        public List<MaintenanceServiceItem> ServiceItems { get; set; }
        public List<MaintenanceHardGood> HardGoods { get; set; }
        public MaintenanceSignatureInformation Signature { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
        public Guid? MediaAssociationId { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
    }

    public class MaintenanceEnteredAssetCollection
    {
        public List<MaintenanceEnteredAsset> Tagged { get; set; }
    }

    /// <summary>
    /// A maintained asset; a new product code is sent when the maintenance changed it.
    /// </summary>
    public class MaintenanceEnteredAsset
    {
        public int? TId { get; set; }
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public int? NewProductCodeTId { get; set; }
        public List<CustomAssetProperty> CustomProperties { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    /// <summary>
    /// A service carried out on a work order line, with how it was resolved.
    /// </summary>
    public class MaintenanceServiceItem
    {
        public ServiceProductCodeExistsRequest ProductCode { get; set; }
        public decimal LineNumber { get; set; }
        public int Quantity { get; set; }
        public int ResolutionCodeId { get; set; }
        public string SerialNumber { get; set; }
        public string ServiceNotes { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    /// <summary>
    /// A hard good used on a work order; a line number is sent only for an order line.
    /// </summary>
    public class MaintenanceHardGood
    {
        public HardGoodProductCodeReference ProductCode { get; set; }
        public int? OrderItemOwnerFlagId { get; set; }
        public decimal Quantity { get; set; }
        public string LotNumber { get; set; }
        public decimal? LineNumber { get; set; }
        public string LineItemComments { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    /// <summary>
    /// The signature as a base64 image, with the signer's name.
    /// </summary>
    public class MaintenanceSignatureInformation
    {
        public string Image { get; set; }
        public string SignersName { get; set; }
    }

    /// <summary>
    /// Closes a maintenance work order.
    /// </summary>
    [Route("/records/completemaintenance", "POST")]
    public class CreateCompleteMaintenanceRecord : IReturn<RecordSyncResponse>, IRecordCreationRequest
    {
        public ScannableValue OrderNumberScannable { get; set; }
        public CustomerRequestBasic Customer { get; set; }
        public ExistingLocationIdentity Location { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
    }

    /// <summary>
    /// Posts the intake of an asset for maintenance, with the services asked for.
    /// </summary>
    [Route("/records/assetintake", "POST")]
    public class CreateAssetIntakeRecord : IReturn<RecordSyncResponse>, IRecordCreationRequest
    {
        public ExistingLocationIdentity Location { get; set; }
        public CustomerRequest Customer { get; set; }
        public string Notes { get; set; }
        public AssetCollection Assets { get; set; }
        public List<AssetIntakeServiceItem> ServiceItems { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
        public Guid MediaAssociationId { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
    }

    public class AssetCollection
    {
        public List<TaggedAsset> Tagged { get; set; }
    }

    public class TaggedAsset
    {
        public int TId { get; set; }
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    public class AssetIntakeServiceItem
    {
        public ServiceProductCodeCreateRequest ServiceProductCode { get; set; }
        public int Quantity { get; set; }
        public string ServiceNotes { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    /// <summary>
    /// Asks what of a maintenance order has been fulfilled so far.
    /// </summary>
    [Route("/maintenanceorders/{ordernumber}/status", "GET")]
    public class MaintenanceOrderStatusRequest : IReturn<MaintenanceOrderStatusResult>
    {
        public string OrderNumber { get; set; }
        public bool IncludeFulfilledQuantities { get; set; }
    }

    public class MaintenanceOrderStatusResult
    {
        public List<MaintenanceOrderStatusServiceItem> ServiceItems { get; set; }
        public List<MaintenanceOrderStatusHardGoodItem> HardGoodItems { get; set; }
    }

    public class MaintenanceOrderStatusServiceItem
    {
        public ServiceProductCodeReference ProductCode { get; set; }
        public decimal? LineNumber { get; set; }
        public int FulfilledQuantity { get; set; }
    }

    public class MaintenanceOrderStatusHardGoodItem
    {
        public HardGoodProductCodeReference ProductCode { get; set; }
        public OrderItemOwnerFlagReference OrderItemOwnerFlag { get; set; }
        public decimal? LineNumber { get; set; }
        public decimal FulfilledQuantity { get; set; }
    }
}
