using System;
using System.Collections.Generic;
using ServiceStack;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// Posts the assets sent to maintenance from a location.
    /// </summary>
    [Route("/records/sendtomaintenance", "POST")]
    public class CreateSendMultipleAssetsToMaintenanceRecord : IReturn<RecordSyncResponse>, IRecordCreationRequest
    {
        public ExistingLocationIdentity Location { get; set; }
        public SendToMaintenanceEnteredAssetCollection Assets { get; set; }
        public DynamicFormEntry[] DynamicFormEntries { get; set; }
        public Geolocation[] Geolocations { get; set; }
        public Guid? MediaAssociationId { get; set; }
        public DateTime UserEntryStartDate { get; set; }
        public DateTime UserEntryEndDate { get; set; }
    }

    public class SendToMaintenanceEnteredAssetCollection
    {
        public List<SendToMaintenanceEnteredAsset> Tagged { get; set; }
    }

    public class SendToMaintenanceEnteredAsset
    {
        public int? TId { get; set; }
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
    }
}
