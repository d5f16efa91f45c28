using System;
using System.Collections.Generic;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.RestApi.Interface.Models
{
    public class AddAssetEnteredAssetCollection
    {
        public List<AddNewEnteredAsset> Tagged { get; set; }
    }

    /// <summary>
    /// A new asset with its classification, owner and properties; OldAssetTIdToMerge names an
    /// existing asset it replaces.
    /// </summary>
    public class AddNewEnteredAsset : IRecordCreationAssetWithTId
    {
        public int? TId { get; set; }
        public ScannableValue Tag { get; set; }
        public string SerialNumber { get; set; }
        public DateTime TimeEntered { get; set; }
        public Geolocation Geolocation { get; set; }
        public ProductCodeExistsRequest ProductCode { get; set; }
        public AssetTypeExistsRequest AssetType { get; set; }
        public OwnershipExistsRequest Ownership { get; set; }
        public int? OwnerHolderId { get; set; }
        public List<CustomAssetProperty> CustomProperties { get; set; }
        public int? OldAssetTIdToMerge { get; set; }
    }
}
