using System;
using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Posts the record of a generic (server-configured) action and saves it at once.
    /// </summary>
    [Route("/records/sync", "POST")]
    public class CreateRecordSync : IReturn<RecordSyncResponse>, IRecordCreationRequest
    {
        public int ActionTId { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
        public int LocationTId { get; set; }
        public int ProductCodeTId { get; set; }
        public int UseStateTId { get; set; }
        public int OwnershipTId { get; set; }
        public CreateRecordScannableCustomer Customer { get; set; }
        public CreateRecordAssetCollection Assets { get; set; }
        public List<CreateRecordHardGood> HardGoods { get; set; }
        public List<CreateRecordContainer> Containers { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
        public string FormattedPrintContent { get; set; }
        public Guid? MediaAssociationId { get; set; }
        public RecordCorrelation[] RecordCorrelations { get; set; }
    }

    /// <summary>
    /// A customer given by its id, or by the value scanned or keyed in for it.
    /// </summary>
    public class CreateRecordScannableCustomer
    {
        public int TId { get; set; }
        public ScannableValue MId { get; set; }
    }

    public class CreateRecordAssetCollection
    {
        public List<CreateRecordAsset> Tagged { get; set; }
        public List<CreateRecordNotScannedAsset> NotScanned { get; set; }
    }

    /// <summary>
    /// A tagged asset of a record; an asset unknown to the device has no id.
    /// </summary>
    public class CreateRecordAsset
    {
        public int? TId { get; set; }
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
        public string LotNumber { get; set; }
        public CreateRecordVolumeEntry Volume { get; set; }
        public AssetMovement Direction { get; set; }

        /// <summary>
        /// A date without time of day, as yyyy-MM-dd.
        /// </summary>
        public string ExpirationDate { get; set; }
    }

    public class CreateRecordVolumeEntry
    {
        public double Value { get; set; }
    }

    public class CreateRecordNotScannedAsset
    {
        public int ProductCodeTId { get; set; }
        public int Quantity { get; set; }
        public AssetMovement Direction { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    public class CreateRecordHardGood
    {
        public int ProductCodeTId { get; set; }
        public int? OrderItemOwnerFlagTId { get; set; }
        public decimal Quantity { get; set; }
        public Geolocation Geolocation { get; set; }
    }

    /// <summary>
    /// A container of a record with what it holds.
    /// </summary>
    public class CreateRecordContainer
    {
        public int TId { get; set; }
        public int AssetId { get; set; }
        public AssetMovement Direction { get; set; }
        public List<CreateRecordContainerAsset> ContainerAssets { get; set; }
        public List<CreateRecordContainerNotScannedAsset> ContainerNotScannedAssets { get; set; }
        public List<CreateRecordContainerHardGood> ContainerHardGoods { get; set; }
    }

    public class CreateRecordContainerAsset
    {
        public int TId { get; set; }
    }

    public class CreateRecordContainerNotScannedAsset
    {
        public int ProductCodeTId { get; set; }
        public int Quantity { get; set; }
    }

    public class CreateRecordContainerHardGood
    {
        public int ProductCodeTId { get; set; }
        public decimal Quantity { get; set; }
    }

    [Route("/recordcorrelations/{correlationtypetid}/{correlationmid}", "GET")]
    public class RecordCorrelationDetailsRequest : IReturn<RecordCorrelationDetails>
    {
        public string CorrelationMId { get; set; }
        public int CorrelationTypeTId { get; set; }
    }

    /// <summary>
    /// A record correlation known to the server, with its custom values.
    /// </summary>
    public class RecordCorrelationDetails
    {
        public string CorrelationMId { get; set; }
        public int CorrelationTypeTId { get; set; }
        public List<CustomInfoProperty> CustomInfo { get; set; }
    }
}
