using System;
using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using TelviNix.RestApi.Interface.Models.References;
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.RestApi.Interface.Assets
{
    /// <summary>
    /// Adds new assets at a location; the reply holds the assets as stored.
    /// </summary>
    [Route("/records/addnew", "POST")]
    public class AddNewAssets : IReturn<AddNewRecordSyncResponse>, IAddNewRecordRequest
    {
        public AddAssetEnteredAssetCollection Assets { get; set; }
        public ExistingLocationIdentity Location { get; set; }

        /// <summary>
        /// Set for an add-new done inside another action, which keeps the asset where it is.
        /// </summary>
        public bool SkipSettingAssetLocation { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    /// <summary>
    /// Registers assets carrying temporary tags, with the same content as an add-new.
    /// </summary>
    [Route("/records/registertemporaryasset", "POST")]
    public class CreateRegisterTemporaryAssetRecord : IReturn<AddNewRecordSyncResponse>, IAddNewRecordRequest
    {
        public AddAssetEnteredAssetCollection Assets { get; set; }
        public ExistingLocationIdentity Location { get; set; }
        public bool SkipSettingAssetLocation { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    /// <summary>
    /// Adds new bulk tanks placed at a customer.
    /// </summary>
    [Route("/records/addnewbulktanks", "POST")]
    public class AddNewBulkTanks : IReturnVoid, IAddNewRecordRequest
    {
        public AddAssetEnteredAssetCollection Assets { get; set; }
        public ExistingLocationIdentity Location { get; set; }
        public EnteredCustomerRequest Customer { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    /// <summary>
    /// Makes a bundle (a new asset holding others).
    /// </summary>
    [Route("/records/makebundle", "POST")]
    public class MakeBundle : IReturnVoid, IAddNewRecordRequest
    {
        public AddAssetEnteredAssetCollection Assets { get; set; }
        public ExistingLocationIdentity Location { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    /// <summary>
    /// Makes a pack (a new asset holding others).
    /// </summary>
    [Route("/records/pack", "POST")]
    public class Pack : IReturnVoid, IAddNewRecordRequest
    {
        public AddAssetEnteredAssetCollection Assets { get; set; }
        public ExistingLocationIdentity Location { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    /// <summary>
    /// Sets the volume of assets at a customer.
    /// </summary>
    [Route("/records/setvolume", "POST")]
    public class SetVolumeByFOTRequest : IReturnVoid, IRecordCreationRequest
    {
        public int? CustomerTId { get; set; }
        public AssetWithVolumeCollection Assets { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    public class AssetWithVolumeCollection
    {
        public List<AssetWithVolume> Tagged { get; set; }
    }

    public class AssetWithVolume : IRecordCreationAsset
    {
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
        public double Volume { get; set; }
    }

    /// <summary>
    /// Sets the expiration date of assets at a customer.
    /// </summary>
    [Route("/records/setexpirationdate", "POST")]
    public class SetAssetExpirationDateRequest : IReturnVoid
    {
        public int? CustomerTId { get; set; }
        public AssetWithExpirationDateCollection Assets { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    public class AssetWithExpirationDateCollection
    {
        public List<AssetWithExpirationDate> Tagged { get; set; }
    }

    public class AssetWithExpirationDate
    {
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public DateTime? ExpirationDate { get; set; }
    }

    /// <summary>
    /// Counts of assets per product code and location.
    /// </summary>
    [Route("/inventory/summary", "GET")]
    public class InventorySummary : PagedRequest, IReturn<QueryResult<InventorySummaryResult>>
    {
        public int? LocationTId { get; set; }
        public int? ProductCodeTId { get; set; }
    }

    public class InventorySummaryResult
    {
        public int LocationTId { get; set; }
        public string LocationMId { get; set; }
        public string LocationName { get; set; }
        public int ProductCodeTId { get; set; }
        public string ProductCodeMId { get; set; }
        public int? HolderId { get; set; }
        public string DisplayName { get; set; }
        public int Quantity { get; set; }
        public int DaysAtLocation { get; set; }
    }

    /// <summary>
    /// The assets of one product code at a location.
    /// </summary>
    [Route("/inventory/detail", "GET")]
    public class InventoryDetail : PagedRequest, IReturn<QueryResult<InventoryDetailResult>>
    {
        public int LocationTId { get; set; }
        public int ProductCodeTId { get; set; }
    }

    public class InventoryDetailResult
    {
        public int AssetId { get; set; }
        public int LocationTId { get; set; }
        public int ProductCodeTId { get; set; }
        public string TrackNum { get; set; }
        public string CrossRef { get; set; }
        public string UseState { get; set; }
        public int DaysAtLocation { get; set; }
    }

    /// <summary>
    /// The latest history of an asset.
    /// </summary>
    [Route("/assets/{tid}/history", "GET")]
    public class AssetHistoryRequest : MaxRowsRequest, IReturn<QueryResult<AssetHistoryResult>>
    {
        public int TId { get; set; }
    }

    public class AssetHistoryResult
    {
        public ActionReference Action { get; set; }
        public DateTime EffectiveDate { get; set; }
        public AssetHistoryResultGenericLocation ResultingLocation { get; set; }
        public AssetHistoryResultGenericLocation Origin { get; set; }
        public string Invoice { get; set; }
        public string HolderStr { get; set; }
    }

    /// <summary>
    /// A location or customer in an asset's history; IsForbidden hides one the user may not see.
    /// </summary>
    public class AssetHistoryResultGenericLocation
    {
        public int TId { get; set; }
        public string MId { get; set; }
        public string Name { get; set; }
        public AssetHistoryResultLocationType Type { get; set; }
        public bool IsForbidden { get; set; }
    }

    /// <summary>
    /// Assets reserved for an order.
    /// </summary>
    [Route("/orders/{ordernumber}/reservedassets", "GET")]
    public class AssetsReservedForOrderRequest : IReturn<ReservedAssetsQueryResult>
    {
        public string OrderNumber { get; set; }
    }

    /// <summary>
    /// Assets reserved for the orders of a trip.
    /// </summary>
    [Route("/trips/{tripnumber}/reservedassets", "GET")]
    public class AssetsReservedForTripRequest : IReturn<ReservedAssetsQueryResult>
    {
        public string TripNumber { get; set; }
    }

    public class ReservedAssetsQueryResult : QueryResult<Models.ReservedAssetResult>
    {
    }

    /// <summary>
    /// The alerts the server holds for assets entered on an action.
    /// </summary>
    [Route("/assets/alerts/search", "POST")]
    public class AssetAlertSearch : IReturn<QueryResult<AssetAlertResult>>
    {
        public int ActionId { get; set; }
        public List<AssetAlertSearchAsset> Assets { get; set; }
    }

    public class AssetAlertSearchAsset
    {
        public int? TId { get; set; }
        public string Tag { get; set; }
        public string SerialNumber { get; set; }
        public bool IsDeliver { get; set; }
        public int? NewAssetTypeId { get; set; }
        public bool IncludeAssetNotes { get; set; }
    }

    public class AssetAlertResult
    {
        public int AssetTId { get; set; }
        public string Tag { get; set; }
        public string SerialNumber { get; set; }
        public string AlertText { get; set; }
    }

    /// <summary>
    /// Reclassifies assets to the product code given for each.
    /// </summary>
    [Route("/records/reclassify", "POST")]
    public class CreateReclassifyRecord : IReturnVoid, IRecordCreationRequest
    {
        public ExistingLocationIdentity Location { get; set; }
        public bool SetAssetLocations { get; set; }
        public ReclassifyEnteredAssetCollection Assets { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    public class ReclassifyEnteredAssetCollection
    {
        public List<ReclassifyEnteredAsset> Tagged { get; set; }
    }

    public class ReclassifyEnteredAsset : IRecordCreationAsset
    {
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
        public ProductCodeExistsRequest ProductCode { get; set; }
    }

    /// <summary>
    /// Replaces the tag of an asset.
    /// </summary>
    [Route("/records/replacebarcode", "POST")]
    public class CreateReplaceBarcodeRecord : IReturnVoid, IRecordCreationRequest
    {
        public ExistingLocationIdentity Location { get; set; }
        public string OldTag { get; set; }
        public string NewTag { get; set; }
        public ReplaceBarcodeEnteredAsset Asset { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    public class ReplaceBarcodeEnteredAsset : IRecordCreationAsset
    {
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    /// <summary>
    /// Takes assets out of their lot.
    /// </summary>
    [Route("/records/removelot", "POST")]
    public class CreateRemoveLotRecord : IReturnVoid
    {
        public ExistingLocationIdentity Location { get; set; }
        public RemoveFromLotAssetCollection Assets { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
    }

    public class RemoveFromLotAssetCollection
    {
        public List<RemoveFromLotAsset> Tagged { get; set; }
    }

    public class RemoveFromLotAsset : IRecordCreationAssetWithTId
    {
        public int? TId { get; set; }
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    /// <summary>
    /// Reserves assets for an order.
    /// </summary>
    [Route("/records/reserve", "POST")]
    public class CreateReserveRecord : IReturnVoid, IRecordCreationRequest
    {
        public ExistingLocationIdentity Location { get; set; }
        public string OrderNumber { get; set; }
        public ReserveEnteredAssetCollection Assets { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    public class ReserveEnteredAssetCollection
    {
        public List<ReserveEnteredAsset> Tagged { get; set; }
    }

    public class ReserveEnteredAsset : IRecordCreationAssetWithTId
    {
        public int? TId { get; set; }
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    /// <summary>
    /// Records assets sorted at a location, with the lot and product code number when collected.
    /// </summary>
    [Route("/records/sortassets", "POST")]
    public class CreateSortAssetsRecord : IReturnVoid, IRecordCreationRequest
    {
        public ExistingLocationIdentity Location { get; set; }
        public SortEnteredAssetCollection Assets { get; set; }
        public List<CustomAssetProperty> CustomProperties { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    public class SortEnteredAssetCollection
    {
        public List<SortEnteredAsset> Tagged { get; set; }
    }

    public class SortEnteredAsset : IRecordCreationAssetWithTId
    {
        public int? TId { get; set; }
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    /// <summary>
    /// Condemns assets.
    /// </summary>
    [Route("/records/condemn", "POST")]
    public class CreateCondemnAssetsRecord : IReturnVoid, IRecordCreationRequest
    {
        public ExistingLocationIdentity Location { get; set; }
        public CondemnEnteredAssetCollection Assets { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    public class CondemnEnteredAssetCollection
    {
        public List<CondemnEnteredAsset> Tagged { get; set; }
    }

    public class CondemnEnteredAsset : IRecordCreationAssetWithTId
    {
        public int? TId { get; set; }
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
    }
}
