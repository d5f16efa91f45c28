using System;
using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Open trips of a location.
    /// </summary>
    [Route("/locations/{locationtid}/trips", "GET")]
    public class TripsForLocation : IReturn<QueryResult<TripResponse>>
    {
        public int LocationTId { get; set; }
        public bool IncludeLoadTruckInfo { get; set; }
    }

    /// <summary>
    /// Trips of a location with branch transfers to send.
    /// </summary>
    [Route("/locations/{locationtid}/trips/branchtransfers/send", "GET")]
    public class TripsForBranchTransferSend : IReturn<QueryResult<TripResponse>>
    {
        public int LocationTId { get; set; }
    }

    /// <summary>
    /// Trips of a location with branch transfers to receive.
    /// </summary>
    [Route("/locations/{locationtid}/trips/branchtransfers/receive", "GET")]
    public class TripsForBranchTransferReceive : IReturn<QueryResult<TripResponse>>
    {
        public int LocationTId { get; set; }
    }

    /// <summary>
    /// One trip with its truck; IsTripLoaded is set only when load information was asked for.
    /// </summary>
    public class TripResponse
    {
        public string TripNumber { get; set; }
        public int TruckTId { get; set; }
        public string TruckName { get; set; }
        public bool? IsTripLoaded { get; set; }
    }

    /// <summary>
    /// What is picked on a trip, grouped by product code or by order.
    /// </summary>
    [Route("/locations/{locationtid}/trips/{tripnumber}/details", "GET")]
    public class TripDetailsRequest : IReturn<TripDetails>
    {
        public int LocationTId { get; set; }
        public string TripNumber { get; set; }
        public bool CheckForFutureDelivery { get; set; }
        public bool IncludeInvoiceInformationForFutureDelivery { get; set; }
        public bool GroupByOrder { get; set; }
    }

    /// <summary>
    /// The assets, not-scanned assets and hard goods picked on a trip; items in a container carry
    /// its tag.
    /// </summary>
    public class TripDetails
    {
        public List<TripDetailsAsset> Assets { get; set; } = new List<TripDetailsAsset>();
        public List<TripDetailsItemWithQuantity> NotScannedAssets { get; set; } = new List<TripDetailsItemWithQuantity>();
        public List<TripDetailsHardGoodItemWithQuantity> HardGoods { get; set; } = new List<TripDetailsHardGoodItemWithQuantity>();
    }

    public class TripDetailsAsset
    {
        public string Tag { get; set; }
        public string SerialNumber { get; set; }
        public int ProductCodeTId { get; set; }
        public string ProductCodeName { get; set; }
        public TripDetailAssetProductCodeStatuses ProductCodeStatus { get; set; }
        public string ContainerTag { get; set; }
        public bool IsSortTripDoneInExternalSystem { get; set; }

        /// <summary>
        /// Set when the asset is already on a later delivery.
        /// </summary>
        public TripFutureDelivery FutureDeliveryData { get; set; }
    }

    /// <summary>
    /// A later delivery of an asset: when, to whom and on which invoice.
    /// </summary>
    public class TripFutureDelivery
    {
        public DateTime DeliveryDate { get; set; }
        public string HolderName { get; set; }
        public string Invoice { get; set; }
    }

    public class TripDetailsItemWithQuantity
    {
        public int ProductCodeTId { get; set; }
        public string ProductCodeName { get; set; }
        public int Quantity { get; set; }
        public string ContainerTag { get; set; }
        public bool IsSortTripDoneInExternalSystem { get; set; }
        public List<LotNumberQuantity> LotNumbers { get; set; }
    }

    public class TripDetailsHardGoodItemWithQuantity
    {
        public int ProductCodeTId { get; set; }
        public string ProductCodeName { get; set; }
        public decimal Quantity { get; set; }
        public string ContainerTag { get; set; }
        public List<LotNumberDecimalQuantity> LotNumbers { get; set; }
    }

    /// <summary>
    /// What is sorted for a trip, what its orders ask for, and the alerts on its assets.
    /// </summary>
    [Route("/locations/{locationtid}/trips/{tripnumber}/sorted", "GET")]
    public class SortedTripDetailsRequest : IReturn<SortedTripDetails>
    {
        public int LocationTId { get; set; }
        public string TripNumber { get; set; }
        public bool IncludeAssetAlerts { get; set; }
    }

    public class SortedTripDetails
    {
        public bool IsClosed { get; set; }
        public List<SortedTripAsset> Assets { get; set; } = new List<SortedTripAsset>();
        public List<SortedTripItemWithQuantity> NotScannedAssets { get; set; } = new List<SortedTripItemWithQuantity>();
        public List<SortedTripHardGoodItemWithQuantity> HardGoods { get; set; } = new List<SortedTripHardGoodItemWithQuantity>();
        public List<SortedTripContainer> Containers { get; set; } = new List<SortedTripContainer>();
        public List<SortedTripItemWithQuantity> OrderedAssets { get; set; } = new List<SortedTripItemWithQuantity>();
        public List<SortedTripHardGoodItemWithQuantity> OrderedHardGoods { get; set; } = new List<SortedTripHardGoodItemWithQuantity>();
        public List<TripAssetAlert> Alerts { get; set; } = new List<TripAssetAlert>();
    }

    public class SortedTripAsset
    {
        public int TId { get; set; }
        public string Tag { get; set; }
        public int ProductCodeTId { get; set; }
        public string ProductCodeName { get; set; }
        public bool IsEmptyProductCode { get; set; }
        public int? EmptyProductCodeId { get; set; }
        public bool? PickedAsEmpty { get; set; }
    }

    public class SortedTripItemWithQuantity
    {
        public int ProductCodeTId { get; set; }
        public string ProductCodeName { get; set; }
        public int Quantity { get; set; }
        public string LotNumber { get; set; }
    }

    public class SortedTripHardGoodItemWithQuantity
    {
        public int ProductCodeTId { get; set; }
        public string ProductCodeName { get; set; }
        public decimal Quantity { get; set; }
        public string LotNumber { get; set; }
    }

    /// <summary>
    /// A container sorted for the trip, with the ids of the assets in it.
    /// </summary>
    public class SortedTripContainer
    {
        public int? TId { get; set; }
        public int AssetId { get; set; }
        public List<int> Assets { get; set; } = new List<int>();
        public List<SortedTripItemWithQuantity> NotScannedAssets { get; set; } = new List<SortedTripItemWithQuantity>();
        public List<SortedTripHardGoodItemWithQuantity> HardGoods { get; set; } = new List<SortedTripHardGoodItemWithQuantity>();
    }

    public class TripAssetAlert
    {
        public int AssetTId { get; set; }
        public string Tag { get; set; }
        public string SerialNumber { get; set; }
        public string AlertText { get; set; }
    }

    /// <summary>
    /// Checks that a tag may be sorted onto a trip.
    /// </summary>
    [Route("/locations/{locationtid}/trips/{tripnumber}/assets/{tag}/validate", "GET")]
    public class ValidateAssetForTrip : IReturn<TripAssetResult>
    {
        public int LocationTId { get; set; }
        public string TripNumber { get; set; }
        public string Tag { get; set; }
    }

    /// <summary>
    /// Sorts a tag onto a trip.
    /// </summary>
    [Route("/locations/{locationtid}/trips/{tripnumber}/assets", "POST")]
    public class PickAssetForTripRequest : IReturn<TripAssetResult>
    {
        public int LocationTId { get; set; }
        public string TripNumber { get; set; }
        public string Tag { get; set; }
        public bool IncludeAssetAlerts { get; set; }
    }

    /// <summary>
    /// The asset of a tag checked or sorted for a trip.
    /// </summary>
    public class TripAssetResult
    {
        public int AssetTId { get; set; }
        public string Tag { get; set; }
        public string SerialNumber { get; set; }
        public bool IsContainer { get; set; }
        public ProductCodeReference ProductCode { get; set; }
        public List<TripAssetAlert> Alerts { get; set; }
        public List<string> ReservedOnTrips { get; set; }
    }

    /// <summary>
    /// Takes a tag off a trip.
    /// </summary>
    [Route("/locations/{locationtid}/trips/{tripnumber}/assets/{tag}", "DELETE")]
    public class PickAssetForTripCancelRequest : IReturnVoid
    {
        public int LocationTId { get; set; }
        public string TripNumber { get; set; }
        public string Tag { get; set; }
    }

    /// <summary>
    /// Sets the not-scanned quantity of a product code on a trip; zero takes it off.
    /// </summary>
    [Route("/locations/{locationtid}/trips/{tripnumber}/notscanned", "POST")]
    public class PickNotScannedForTripRequest : IReturnVoid
    {
        public int LocationTId { get; set; }
        public string TripNumber { get; set; }
        public ProductCodeReference ProductCode { get; set; }
        public int Quantity { get; set; }
        public List<LotNumberQuantity> LotNumbers { get; set; }
    }

    /// <summary>
    /// Sets the quantity of a hard good on a trip; zero takes it off.
    /// </summary>
    [Route("/locations/{locationtid}/trips/{tripnumber}/hardgoods", "POST")]
    public class PickHardGoodForTripRequest : IReturnVoid
    {
        public int LocationTId { get; set; }
        public string TripNumber { get; set; }
        public HardGoodProductCodeReference ProductCode { get; set; }
        public decimal Quantity { get; set; }
        public List<LotNumberDecimalQuantity> LotNumbers { get; set; }
    }

    /// <summary>
    /// Sets the full or empty product code status of assets loaded on a trip.
    /// </summary>
    [Route("/locations/{locationtid}/trips/{tripnumber}/loadassets", "POST")]
    public class UpdateTripLoadAssetsRequest : IReturnVoid
    {
        public int LocationTId { get; set; }
        public string TripNumber { get; set; }
        public List<TripLoadAsset> TripLoadAssets { get; set; }
    }

    public class TripLoadAsset
    {
        public string Tag { get; set; }
        public TripDetailAssetProductCodeStatuses ProductCodeStatus { get; set; }
    }

    /// <summary>
    /// Closes the sorting of a trip, with the reasons for differences from its orders.
    /// </summary>
    [Route("/records/sorttrip", "POST")]
    public class CreateSortTripRecord : IReturn<TAResponse>
    {
        public int LocationTId { get; set; }
        public string TripNumber { get; set; }
        public DateTime CloseDate { get; set; }
        public List<DifferenceReasonCodeData> DifferenceReasonCodes { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    /// <summary>
    /// The next delivery counter of a location.
    /// </summary>
    [Route("/locations/{locationtid}/deliverycounter/next", "GET")]
    public class GetNextDeliveryCounterRequest : IReturn<int>
    {
        public int LocationTId { get; set; }
    }

    /// <summary>
    /// A lot number with a whole quantity.
    /// </summary>
    public class LotNumberQuantity
    {
        public string LotNumber { get; set; }
        public int Quantity { get; set; }
    }

    /// <summary>
    /// A lot number with a quantity in fractions.
    /// </summary>
    public class LotNumberDecimalQuantity
    {
        public string LotNumber { get; set; }
        public decimal Quantity { get; set; }
    }
}
