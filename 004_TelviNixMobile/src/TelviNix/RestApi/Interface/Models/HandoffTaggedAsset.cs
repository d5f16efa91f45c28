using System;
using System.Collections.Generic;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.RestApi.Interface.Models
{
    /// <summary>
    /// A tagged asset handed over (delivered, returned, filled or received), by TId or by tag.
    /// </summary>
    public class HandoffTaggedAsset : IRecordCreationAssetWithTId
    {
        public int? TId { get; set; }
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
        public AssetMovement Direction { get; set; }
        public ProductCodeCreateRequest ProductCode { get; set; }
        public ProductCodeCreateRequest BulkTankProductCode { get; set; }
        public bool IsProductCodeSystemAssigned { get; set; }
        public string BillingCode { get; set; }
        public string LotNumber { get; set; }
        public decimal? LineNumber { get; set; }
        public bool IsBulkDelivery { get; set; }
        public bool IgnoredInPlanning { get; set; }
        public decimal Volume { get; set; }
        public int? VolumeUnitOfMeasureId { get; set; }
        public bool PickedAsEmpty { get; set; }
        public List<CustomAssetProperty> CustomProperties { get; set; }
    }
}
