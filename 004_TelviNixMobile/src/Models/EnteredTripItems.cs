using System.Collections.Generic;
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// An asset already sorted onto a trip, shown for review. It cannot be selected when its sort
    /// was done in an external system and the device may not change such assets.
    /// </summary>
    public class EnteredTripAsset : IEnteredAsset
    {
        public string Tag { get; set; }
        public string SerialNumber { get; set; }
        public string ProductCodeName { get; set; }
        public TripFutureDelivery FutureDeliveryData { get; set; }
        public bool IsInContainer { get; set; }
        public List<MessageViewModel> Messages { get; set; } = new List<MessageViewModel>();
        public bool IsSelectionDisallowed { get; set; }

        [JsonIgnore] public bool HasFutureDelivery => FutureDeliveryData != null;
        [JsonIgnore] public string DisplayName => Tag.ValueOr(SerialNumber);
        [JsonIgnore] public string Description => ProductCodeName;
        [JsonIgnore] public string DisplayDirection => LocalizableStrings.ModeShip;
        [JsonIgnore] public int DisplayQuantity => 1;
        [JsonIgnore] public bool IsNotInContainer => !IsInContainer;
        [JsonIgnore] public string SelectionDisallowedMessage => IsSelectionDisallowed ? LocalizableStrings.ProductCodeSortTripDoneExternallyCannotBeUpdated : string.Empty;

        public static EnteredTripAsset From(TripDetailsAsset asset, DeviceConfig deviceConfig)
        {
            return new EnteredTripAsset
            {
                Tag = asset.Tag,
                SerialNumber = asset.SerialNumber,
                ProductCodeName = asset.ProductCodeName,
                FutureDeliveryData = asset.FutureDeliveryData,
                IsInContainer = asset.ContainerTag.HasValue(),
                IsSelectionDisallowed = asset.IsSortTripDoneInExternalSystem && !deviceConfig.AllowUpdatingExternallyPickedAssets
            };
        }
    }

    /// <summary>
    /// A not-scanned quantity already sorted onto a trip, shown for review.
    /// </summary>
    public class EnteredTripNotScannedAsset : IEnteredAsset
    {
        public int ProductCodeId { get; set; }
        public string ProductCodeName { get; set; }
        public int Quantity { get; set; }
        public List<LotNumberQuantity> LotNumbers { get; set; }
        public bool IsInContainer { get; set; }
        public List<MessageViewModel> Messages { get; set; } = new List<MessageViewModel>();
        public bool IsSelectionDisallowed { get; set; }

        [JsonIgnore] public string DisplayName => ProductCodeName;
        [JsonIgnore] public string Description => null;
        [JsonIgnore] public string DisplayDirection => LocalizableStrings.ModeShip;
        [JsonIgnore] public int DisplayQuantity => Quantity;
        [JsonIgnore] public bool IsNotInContainer => !IsInContainer;
        [JsonIgnore] public string SelectionDisallowedMessage => IsSelectionDisallowed ? LocalizableStrings.ProductCodeSortTripDoneExternallyCannotBeUpdated : string.Empty;

        public static EnteredTripNotScannedAsset From(TripDetailsItemWithQuantity item, DeviceConfig deviceConfig)
        {
            return new EnteredTripNotScannedAsset
            {
                ProductCodeId = item.ProductCodeTId,
                ProductCodeName = item.ProductCodeName,
                Quantity = item.Quantity,
                LotNumbers = item.LotNumbers,
                IsInContainer = item.ContainerTag.HasValue(),
                IsSelectionDisallowed = item.IsSortTripDoneInExternalSystem && !deviceConfig.AllowUpdatingExternallyPickedAssets
            };
        }
    }

    /// <summary>
    /// A hard good quantity already sorted onto a trip, shown for review.
    /// </summary>
    public class EnteredTripHardGood : IEnteredHardGood
    {
        public int HardGoodProductCodeId { get; set; }
        public string ProductCodeName { get; set; }
        public decimal Quantity { get; set; }
        public List<LotNumberDecimalQuantity> LotNumbers { get; set; }
        public bool IsInContainer { get; set; }
        public List<MessageViewModel> Messages { get; set; } = new List<MessageViewModel>();
        public bool IsSelectionDisallowed { get; set; }

        [JsonIgnore] public string DisplayName => ProductCodeName;
        [JsonIgnore] public string Description => null;
        [JsonIgnore] public string DisplayDirection => LocalizableStrings.ModeShip;
        [JsonIgnore] public decimal DisplayQuantity => Quantity;
        [JsonIgnore] public bool IsNotInContainer => !IsInContainer;
        [JsonIgnore] public string SelectionDisallowedMessage => IsSelectionDisallowed ? LocalizableStrings.HardGoodsSortTripDoneExternallyCannotBeUpdated : string.Empty;

        /// <summary>
        /// Hard goods picked in an external system cannot be changed unless the device allows it.
        /// </summary>
        public static EnteredTripHardGood From(TripDetailsHardGoodItemWithQuantity item, DeviceConfig deviceConfig)
        {
            return new EnteredTripHardGood
            {
                HardGoodProductCodeId = item.ProductCodeTId,
                ProductCodeName = item.ProductCodeName,
                Quantity = item.Quantity,
                LotNumbers = item.LotNumbers,
                IsInContainer = item.ContainerTag.HasValue(),
                IsSelectionDisallowed = deviceConfig.IsHardGoodsPickedExternally && !deviceConfig.AllowUpdatingExternallyPickedHardGoods
            };
        }
    }
}
