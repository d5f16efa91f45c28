using System;
using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.References;
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// What a branch transfer order asks for and what is already loaded for it (to send).
    /// </summary>
    [Route("/branchtransfers/send/{ordernumber}/details", "GET")]
    public class BranchTransferOrderToSendDetails : IReturn<BranchTransferOrderDetails>
    {
        public string OrderNumber { get; set; }
    }

    /// <summary>
    /// What a branch transfer order asks for and what was loaded for it (to receive).
    /// </summary>
    [Route("/branchtransfers/receive/{ordernumber}/details", "GET")]
    public class BranchTransferOrderToReceiveDetails : IReturn<BranchTransferOrderDetails>
    {
        public string OrderNumber { get; set; }
    }

    public class BranchTransferOrderDetails
    {
        public List<BranchTransferOrderedItem> OrderedAssets { get; set; } = new List<BranchTransferOrderedItem>();
        public List<BranchTransferOrderedHardGood> OrderedHardGoods { get; set; } = new List<BranchTransferOrderedHardGood>();
        public List<BranchTransferLoadedAsset> Assets { get; set; } = new List<BranchTransferLoadedAsset>();
        public List<BranchTransferLoadedNotScannedAsset> NotScannedAssets { get; set; } = new List<BranchTransferLoadedNotScannedAsset>();
        public List<BranchTransferLoadedHardGood> HardGoods { get; set; } = new List<BranchTransferLoadedHardGood>();
    }

    public class BranchTransferOrderedItem
    {
        public int ProductCodeTId { get; set; }
        public string ProductCodeName { get; set; }
        public int ShipQuantity { get; set; }
    }

    public class BranchTransferOrderedHardGood
    {
        public int ProductCodeTId { get; set; }
        public string ProductCodeName { get; set; }
        public decimal ShipQuantity { get; set; }
    }

    public class BranchTransferLoadedAsset
    {
        public string Tag { get; set; }
        public int ProductCodeTId { get; set; }
        public string ProductCodeName { get; set; }
    }

    public class BranchTransferLoadedNotScannedAsset
    {
        public int ProductCodeTId { get; set; }
        public string ProductCodeName { get; set; }
        public int Quantity { get; set; }
        public List<LotNumberQuantity> LotNumbers { get; set; }
    }

    public class BranchTransferLoadedHardGood
    {
        public int ProductCodeTId { get; set; }
        public string ProductCodeName { get; set; }
        public decimal Quantity { get; set; }
        public List<LotNumberDecimalQuantity> LotNumbers { get; set; }
    }

    /// <summary>
    /// Branch transfer orders of a trip to send from a location.
    /// </summary>
    [Route("/locations/{locationtid}/trips/{tripnumber}/branchtransfers/send", "GET")]
    public class BranchTransferOrdersToSendForTrip : IReturn<TripBranchTransferOrdersToSend>
    {
        public int LocationTId { get; set; }
        public string TripNumber { get; set; }
        public bool IncludeAssetLineItems { get; set; }
        public bool IncludeHardGoods { get; set; }
    }

    /// <summary>
    /// Branch transfer orders of a trip to receive at a location.
    /// </summary>
    [Route("/locations/{locationtid}/trips/{tripnumber}/branchtransfers/receive", "GET")]
    public class BranchTransferOrdersToReceiveForTrip : IReturn<TripBranchTransferOrdersToReceive>
    {
        public int LocationTId { get; set; }
        public string TripNumber { get; set; }
        public bool IncludeAssetLineItems { get; set; }
        public bool IncludeHardGoods { get; set; }
    }

    public class TripBranchTransferOrdersToSend : QueryResult<BranchTransferOrderToSendResult>
    {
    }

    public class TripBranchTransferOrdersToReceive : QueryResult<BranchTransferOrderToReceiveResult>
    {
    }

    /// <summary>
    /// One branch transfer order to send.
    /// </summary>
    [Route("/branchtransfers/send/{ordernumber}", "GET")]
    public class BranchTransferOrderToSend : IReturn<BranchTransferOrderToSendResult>
    {
        public string OrderNumber { get; set; }
        public bool IncludeAssetLineItems { get; set; }
        public bool IncludeHardGoods { get; set; }
    }

    /// <summary>
    /// One branch transfer order to receive.
    /// </summary>
    [Route("/branchtransfers/receive/{ordernumber}", "GET")]
    public class BranchTransferOrderToReceive : IReturn<BranchTransferOrderToReceiveResult>
    {
        public string OrderNumber { get; set; }
        public bool IncludeAssetLineItems { get; set; }
        public bool IncludeHardGoods { get; set; }
    }

    public class BranchTransferOrderToSendResult
    {
        public int TId { get; set; }
        public string OrderNumber { get; set; }
        public string TripNumber { get; set; }
        public int OrderAssetQuantity { get; set; }
        public LocationReference DestinationLocation { get; set; }
        public List<OrderResultLineItem> LineItems { get; set; } = new List<OrderResultLineItem>();
        public List<OrderResultHardGoodItem> HardGoods { get; set; } = new List<OrderResultHardGoodItem>();
    }

    public class BranchTransferOrderToReceiveResult : BranchTransferOrderToSendResult
    {
        public LocationReference OriginLocation { get; set; }
        public bool ShouldTransferBeAutomaticallyAccepted { get; set; }
    }

    /// <summary>
    /// Loads a tag for a branch transfer order.
    /// </summary>
    [Route("/branchtransfers/send/{ordernumber}/assets", "POST")]
    public class AddAssetToBranchTransferLoad : IReturn<BranchTransferLoadAssetResult>
    {
        public string OrderNumber { get; set; }
        public string Tag { get; set; }
        public bool IncludeAssetAlerts { get; set; }
    }

    public class BranchTransferLoadAssetResult
    {
        public int AssetTId { get; set; }
        public string Tag { get; set; }
        public string SerialNumber { get; set; }
        public ProductCodeReference ProductCode { get; set; }
        public List<BranchTransferAssetAlert> Alerts { get; set; }
    }

    public class BranchTransferAssetAlert
    {
        public int AssetTId { get; set; }
        public string Tag { get; set; }
        public string SerialNumber { get; set; }
        public string AlertText { get; set; }
    }

    /// <summary>
    /// Takes a tag off the load of a branch transfer order.
    /// </summary>
    [Route("/branchtransfers/send/{ordernumber}/assets/{tag}", "DELETE")]
    public class RemoveAssetFromBranchTransferLoad : IReturnVoid
    {
        public string OrderNumber { get; set; }
        public string Tag { get; set; }
    }

    /// <summary>
    /// Sets the not-scanned quantity of a product code on a branch transfer load.
    /// </summary>
    [Route("/branchtransfers/send/{ordernumber}/notscanned", "POST")]
    public class AddNotScannedToBranchTransferLoad : IReturnVoid
    {
        public string OrderNumber { get; set; }
        public ProductCodeReference ProductCode { get; set; }
        public int Quantity { get; set; }
        public List<LotNumberQuantity> LotNumbers { get; set; }
    }

    /// <summary>
    /// Sets the quantity of a hard good on a branch transfer load.
    /// </summary>
    [Route("/branchtransfers/send/{ordernumber}/hardgoods", "POST")]
    public class AddHardGoodToBranchTransferLoad : IReturnVoid
    {
        public string OrderNumber { get; set; }
        public HardGoodProductCodeReference ProductCode { get; set; }
        public decimal Quantity { get; set; }
        public List<LotNumberDecimalQuantity> LotNumbers { get; set; }
    }

    /// <summary>
    /// Closes the sending of a branch transfer order.
    /// </summary>
    [Route("/records/branchtransfersend", "POST")]
    public class CreateBranchTransferSendRecord : IReturnVoid
    {
        public string OrderNumber { get; set; }
        public DateTime CloseDate { get; set; }
        public List<DifferenceReasonCodeData> DifferenceReasonCodes { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    /// <summary>
    /// Records what was received for a branch transfer order at a location.
    /// </summary>
    [Route("/records/branchtransferreceive", "POST")]
    public class CreateBranchTransferReceiveRecord : IReturnVoid
    {
        public string OrderNumber { get; set; }
        public LocationReference Location { get; set; }
        public BranchTransferReceiveAssetCollection Assets { get; set; }
        public List<BranchTransferReceiveHardGood> HardGoods { get; set; }
        public List<BranchTransferReceiveContainer> Containers { get; set; }
        public List<DifferenceReasonCodeData> DifferenceReasonCodes { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    public class BranchTransferReceiveAssetCollection
    {
        public List<HandoffTaggedAsset> Tagged { get; set; }
        public List<BranchTransferReceiveNotScannedAsset> NotScanned { get; set; }
    }

    public class BranchTransferReceiveNotScannedAsset
    {
        public ProductCodeExistsRequest ProductCode { get; set; }
        public int Quantity { get; set; }
        public string LotNumber { get; set; }
        public string BillingCode { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    public class BranchTransferReceiveHardGood
    {
        public int ProductCodeId { get; set; }
        public int? OrderItemOwnerFlagId { get; set; }
        public decimal Quantity { get; set; }
        public string LotNumber { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    public class BranchTransferReceiveContainer
    {
        public int TId { get; set; }
        public int AssetId { get; set; }
        public List<BranchTransferReceiveContainerAsset> ContainerAssets { get; set; }
        public List<BranchTransferReceiveContainerNotScannedAsset> ContainerNotScannedAssets { get; set; }
        public List<BranchTransferReceiveContainerHardGood> ContainerHardGoods { get; set; }
    }

    public class BranchTransferReceiveContainerAsset
    {
        public int TId { get; set; }
    }

    public class BranchTransferReceiveContainerNotScannedAsset
    {
        public int ProductCodeTId { get; set; }
        public int Quantity { get; set; }
    }

    public class BranchTransferReceiveContainerHardGood
    {
        public int ProductCodeTId { get; set; }
        public decimal Quantity { get; set; }
    }
}
