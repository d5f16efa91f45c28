using System;
using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Records assets, not-scanned assets, hard goods and containers loaded on a truck.
    /// </summary>
    [Route("/trucks/{trucktid}/load", "POST")]
    public class TruckLoad : IReturnVoid, IRecordCreationRequest
    {
        public int TruckTId { get; set; }
        public int LocationTId { get; set; }
        public TruckEnteredAssetCollection Assets { get; set; }
        public List<TruckHardGood> HardGoods { get; set; }
        public List<TruckContainer> Containers { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    /// <summary>
    /// Records assets, not-scanned assets and hard goods unloaded from a truck at a location.
    /// </summary>
    [Route("/trucks/{trucktid}/unload", "POST")]
    public class TruckUnload : IReturn<TAResponse>, IRecordCreationRequest
    {
        public int TruckTId { get; set; }
        public int LocationTId { get; set; }
        public TruckEnteredAssetCollection Assets { get; set; }
        public List<TruckHardGood> HardGoods { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    public class TruckEnteredAssetCollection
    {
        public List<TruckEnteredAsset> Tagged { get; set; }
        public List<TruckEnteredNotScannedAsset> NotScanned { get; set; }
    }

    public class TruckEnteredAsset : IRecordCreationAssetWithTId
    {
        public int? TId { get; set; }
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
        public bool? PickedAsEmpty { get; set; }
    }

    public class TruckEnteredNotScannedAsset
    {
        public int ProductCodeTId { get; set; }
        public int Quantity { get; set; }
        public string LotNumber { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    public class TruckHardGood
    {
        public int ProductCodeTId { get; set; }
        public decimal Quantity { get; set; }
        public string LotNumber { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    public class TruckContainer
    {
        public int TId { get; set; }
        public int AssetId { get; set; }
        public List<TruckContainerAsset> ContainerAssets { get; set; }
        public List<TruckContainerNotScannedAsset> ContainerNotScannedAssets { get; set; }
        public List<TruckContainerHardGood> ContainerHardGoods { get; set; }
    }

    public class TruckContainerAsset
    {
        public int TId { get; set; }
    }

    public class TruckContainerNotScannedAsset
    {
        public int ProductCodeTId { get; set; }
        public int Quantity { get; set; }
    }

    public class TruckContainerHardGood
    {
        public int ProductCodeTId { get; set; }
        public decimal Quantity { get; set; }
    }

    /// <summary>
    /// Corrects the not-scanned assets and hard goods on a truck, with the reason as note.
    /// </summary>
    [Route("/trucks/{trucktid}/amend", "POST")]
    public class AmendTruckLoad : IReturnVoid
    {
        public int TruckTId { get; set; }
        public List<AmendTruckEnteredNotScannedAsset> NotScannedAssets { get; set; }
        public List<AmendTruckHardGood> HardGoods { get; set; }
        public string RecordNote { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
    }

    public class AmendTruckEnteredNotScannedAsset
    {
        public int ProductCodeTId { get; set; }
        public int Quantity { get; set; }
        public string LotNumber { get; set; }
    }

    public class AmendTruckHardGood
    {
        public int ProductCodeTId { get; set; }
        public decimal Quantity { get; set; }
        public string LotNumber { get; set; }
    }

    /// <summary>
    /// Records that the load manifest of a truck was printed and signed.
    /// </summary>
    [Route("/trucks/{trucktid}/manifest", "POST")]
    public class PrintTruckLoadManifest : IReturnVoid
    {
        public int TruckTId { get; set; }
        public int? OriginLocationId { get; set; }
        public List<PrintTruckLoadManifestTaggedAsset> TaggedAssets { get; set; }
        public List<PrintTruckLoadManifestNotScannedAsset> NotScannedAssets { get; set; }
        public string FormattedPrintContent { get; set; }
        public SignatureInformation Signature { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
    }

    public class PrintTruckLoadManifestTaggedAsset
    {
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
    }

    public class PrintTruckLoadManifestNotScannedAsset
    {
        public int ProductCodeTId { get; set; }
        public int Quantity { get; set; }
        public string LotNumber { get; set; }
    }

    /// <summary>
    /// The open trips of a truck and the trip number it used last.
    /// </summary>
    [Route("/trucks/{trucktid}/trips", "GET")]
    public class TruckTripsRequest : IReturn<TruckTripsResult>
    {
        public int TruckTId { get; set; }
    }

    public class TruckTripsResult : QueryResult<TruckTrip>
    {
        public string LastTripNumberUsed { get; set; }
    }

    public class TruckTrip
    {
        public int TId { get; set; }
        public string TripNumber { get; set; }
    }

    /// <summary>
    /// What a truck is expected to bring back from a trip.
    /// </summary>
    [Route("/trucks/{trucktid}/trips/{tripnumber}/expectedunload", "GET")]
    public class TruckExpectedUnloadInventory : IReturn<TruckExpectedUnloadInventoryResult>
    {
        public int TruckTId { get; set; }
        public string TripNumber { get; set; }
    }

    public class TruckExpectedUnloadInventoryResult
    {
        public List<TruckExpectedAsset> ExpectedAssets { get; set; }
        public List<TruckExpectedHardGood> ExpectedHardGoods { get; set; }
    }

    public class TruckExpectedAsset
    {
        public int ProductCodeTId { get; set; }
        public int Quantity { get; set; }
    }

    public class TruckExpectedHardGood
    {
        public int ProductCodeTId { get; set; }
        public decimal Quantity { get; set; }
    }

    /// <summary>
    /// The load records of a truck since its last unload.
    /// </summary>
    [Route("/trucks/{truckid}/loads/latest", "GET")]
    public class LatestTruckLoads : IReturn<QueryResult<LatestTruckLoadRecordResult>>
    {
        public int TruckId { get; set; }
    }

    public class LatestTruckLoadRecordResult
    {
        public int TId { get; set; }
        public DateTime EffectiveDate { get; set; }
        public string TripNumber { get; set; }
        public bool AmendedLineItem { get; set; }
        public LocationReference Location { get; set; }
        public TruckReference Truck { get; set; }
        public LatestTruckLoadUser CreatedByUser { get; set; }
        public List<LatestLoadedProductCodeLineItem> ProductCodeLineItems { get; set; } = new List<LatestLoadedProductCodeLineItem>();
        public List<LatestLoadedHardGoodItem> HardGoodItems { get; set; } = new List<LatestLoadedHardGoodItem>();
    }

    public class LatestTruckLoadUser
    {
        public string AccountingUserId { get; set; }
    }

    public class LatestLoadedProductCodeLineItem
    {
        public ProductCodeReference ProductCode { get; set; }
        public int Quantity { get; set; }
        public string LotNumber { get; set; }
        public string TrackNum { get; set; }
        public string CrossRef { get; set; }
        public bool IsFullReturn { get; set; }
    }

    public class LatestLoadedHardGoodItem
    {
        public HardGoodProductCodeReference ProductCode { get; set; }
        public decimal Quantity { get; set; }
        public string LotNumber { get; set; }
    }
}
