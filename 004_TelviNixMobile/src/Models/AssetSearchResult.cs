using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// An asset as found by a search on the server, with its location, owner and properties.
    /// </summary>
    public class AssetSearchResult : IActionAsset
    {
        public int TId { get; set; }
        public string Tag { get; set; }
        public string SerialNumber { get; set; }
        public AssetStatus Status { get; set; }
        public int UseStateId { get; set; }
        public string UseState { get; set; }
        public List<AssetNote> Notes { get; set; } = new List<AssetNote>();
        public bool HasNeverBeenFilled { get; set; }
        public bool IsContainer { get; set; }
        public int? ContainerId { get; set; }
        public int ProductCodeId { get; set; }
        public string ProductCode { get; set; }
        public string ProductCodeDescription { get; set; }
        public ProductCode NewProductCode { get; set; }
        public string AssetType { get; set; }
        public string AssetCategory { get; set; }
        public string AssetGroup { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public int? OwnershipId { get; set; }
        public string Ownership { get; set; }
        public int? OwnerHolderId { get; set; }
        public string OwnerHolderStr { get; set; }
        public string OwnerHolderName { get; set; }
        public int? OrderItemOwnerFlagId { get; set; }
        public string ReservedForOrderNumber { get; set; }
        public List<string> ReservedForTripNumbers { get; set; }
        public string LotNumber { get; set; }
        public List<AssetAlert> AssetAlerts { get; set; } = new List<AssetAlert>();
        public List<AssetSearchResult> PackedAssets { get; set; } = new List<AssetSearchResult>();
        public List<int> MissingPropertyFieldIds { get; set; }
        public string ServerMessage { get; set; }
        public bool IsServerMessageDiscretionary { get; set; }
        public AssetVolume Volume { get; set; }
        public string LocationOrCustomer { get; set; }
        public int LocationId { get; set; }
        public int HolderId { get; set; }
        public List<CustomAssetInfo> CustomAssetInfoProperties { get; set; }
        public ContainerChildItems ChildItems { get; set; }
        public ParentContainerAsset ParentContainerAsset { get; set; }
        public ServerFlag ServerFlag { get; set; }

        public bool IsBundle => HasCustomAssetInfoValueFor(CustomAssetInfoTypeIds.BundleQuantity);

        public bool IsPack => HasCustomAssetInfoValueFor(CustomAssetInfoTypeIds.PackQuantity);

        /// <summary>
        /// The bundle quantity property; null when the asset is no bundle.
        /// </summary>
        public string BundleQuantity => GetCustomAssetInfoValueFor(CustomAssetInfoTypeIds.BundleQuantity);

        /// <summary>
        /// The asset class shown to the user: container, bundle or cylinder.
        /// </summary>
        public string Class => IsContainer
            ? LocalizableStrings.AssetClassContainer
            : IsBundle ? LocalizableStrings.AssetClassBundle : LocalizableStrings.AssetClassCylinder;

        /// <summary>
        /// The first value of that property type; null when the asset has none.
        /// </summary>
        public string GetCustomAssetInfoValueFor(int typeId)
        {
            return CustomAssetInfoProperties?.FirstOrDefault(cai => cai.TypeId == typeId)?.Value;
        }

        public bool HasCustomAssetInfoValueFor(int typeId)
        {
            return GetCustomAssetInfoValueFor(typeId).HasValue();
        }

        /// <summary>
        /// A new list on each call: the first note (when asset note alerts are enabled) and then
        /// the server's alerts.
        /// </summary>
        public List<AssetAlert> AllAlerts(DeviceConfig deviceConfig)
        {
            var alerts = new List<AssetAlert>();

            var note = Notes?.FirstOrDefault()?.Note;
            if (note.HasValue() && deviceConfig.EnabledAssetAlertTypes?.Contains(AssetAlertTypes.AssetNotes) == true)
            {
                alerts.Add(new AssetAlert(TId, Tag, SerialNumber, note));
            }

            if (AssetAlerts != null)
            {
                alerts.AddRange(AssetAlerts);
            }

            return alerts;
        }
    }
}
