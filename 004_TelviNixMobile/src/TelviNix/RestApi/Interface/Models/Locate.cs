using System;
using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Records assets, not-scanned assets, hard goods and containers found at a location, with the
    /// use state to give them.
    /// </summary>
    [Route("/records/locate", "POST")]
    public class CreateLocateRecordByTId : IReturn<RecordSyncResponse>, IRecordCreationRequest
    {
        public int LocationTId { get; set; }
        public LocateUseState UseState { get; set; }
        public LocateEnteredAssetCollection Assets { get; set; }
        public List<LocateHardGood> HardGoods { get; set; }
        public List<LocateContainer> Containers { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
    }

    public class LocateEnteredAssetCollection
    {
        public List<LocateEnteredAsset> Tagged { get; set; }
        public List<LocateNotScannedAsset> NotScanned { get; set; }
    }

    public class LocateEnteredAsset : IRecordCreationAssetWithTId
    {
        public int? TId { get; set; }
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    public class LocateNotScannedAsset
    {
        public int ProductCodeTId { get; set; }
        public int Quantity { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    public class LocateHardGood
    {
        public int ProductCodeTId { get; set; }
        public int? OrderItemOwnerFlagTId { get; set; }
        public decimal Quantity { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    public class LocateContainer
    {
        public int TId { get; set; }
        public int AssetId { get; set; }
        public List<LocateContainerAsset> ContainerAssets { get; set; }
        public List<LocateContainerNotScannedAsset> ContainerNotScannedAssets { get; set; }
        public List<LocateContainerHardGood> ContainerHardGoods { get; set; }
    }

    public class LocateContainerAsset
    {
        public int TId { get; set; }
    }

    public class LocateContainerNotScannedAsset
    {
        public int ProductCodeTId { get; set; }
        public int Quantity { get; set; }
    }

    public class LocateContainerHardGood
    {
        public int ProductCodeTId { get; set; }
        public decimal Quantity { get; set; }
    }
}
