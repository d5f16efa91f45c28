using System.Collections.Generic;
using Newtonsoft.Json;
using TelviNix.Mobile.Localization;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// An asset already loaded for a branch transfer order, shown for review.
    /// </summary>
    public class OrderDetailsAsset : IEnteredAsset
    {
        public string Tag { get; set; }
        public string ProductCodeName { get; set; }
        public bool IsInContainer { get; set; }
        public List<MessageViewModel> Messages { get; set; } = new List<MessageViewModel>();

        [JsonIgnore] public string DisplayName => Tag;
        [JsonIgnore] public string Description => ProductCodeName;
        [JsonIgnore] public string DisplayDirection => LocalizableStrings.ModeShip;
        [JsonIgnore] public int DisplayQuantity => 1;
        [JsonIgnore] public bool IsNotInContainer => !IsInContainer;
        [JsonIgnore] public bool IsSelectionDisallowed => false;
        [JsonIgnore] public string SelectionDisallowedMessage => string.Empty;

        public static OrderDetailsAsset From(BranchTransferLoadedAsset asset)
        {
            return new OrderDetailsAsset { Tag = asset.Tag, ProductCodeName = asset.ProductCodeName };
        }
    }

    /// <summary>
    /// A not-scanned quantity already loaded for a branch transfer order, shown for review.
    /// </summary>
    public class OrderDetailsNotScannedAsset : IEnteredAsset
    {
        public int ProductCodeId { get; set; }
        public string ProductCodeName { get; set; }
        public int Quantity { get; set; }
        public List<LotNumberQuantity> LotNumbers { get; set; }
        public bool IsInContainer { get; set; }
        public List<MessageViewModel> Messages { get; set; } = new List<MessageViewModel>();

        [JsonIgnore] public string DisplayName => ProductCodeName;
        [JsonIgnore] public string Description => null;
        [JsonIgnore] public string DisplayDirection => LocalizableStrings.ModeShip;
        [JsonIgnore] public int DisplayQuantity => Quantity;
        [JsonIgnore] public bool IsNotInContainer => !IsInContainer;
        [JsonIgnore] public bool IsSelectionDisallowed => false;
        [JsonIgnore] public string SelectionDisallowedMessage => string.Empty;

        public static OrderDetailsNotScannedAsset From(BranchTransferLoadedNotScannedAsset asset)
        {
            return new OrderDetailsNotScannedAsset
            {
                ProductCodeId = asset.ProductCodeTId,
                ProductCodeName = asset.ProductCodeName,
                Quantity = asset.Quantity,
                LotNumbers = asset.LotNumbers
            };
        }
    }

    /// <summary>
    /// A hard good quantity already loaded for a branch transfer order, shown for review.
    /// </summary>
    public class OrderDetailsHardGood : IEnteredHardGood
    {
        public int HardGoodProductCodeId { get; set; }
        public string ProductCodeName { get; set; }
        public decimal Quantity { get; set; }
        public List<LotNumberDecimalQuantity> LotNumbers { get; set; }
        public bool IsInContainer { get; set; }
        public List<MessageViewModel> Messages { get; set; } = new List<MessageViewModel>();

        [JsonIgnore] public string DisplayName => ProductCodeName;
        [JsonIgnore] public string Description => null;
        [JsonIgnore] public string DisplayDirection => LocalizableStrings.ModeShip;
        [JsonIgnore] public decimal DisplayQuantity => Quantity;
        [JsonIgnore] public bool IsNotInContainer => !IsInContainer;
        [JsonIgnore] public bool IsSelectionDisallowed => false;
        [JsonIgnore] public string SelectionDisallowedMessage => string.Empty;

        public static OrderDetailsHardGood From(BranchTransferLoadedHardGood hardGood)
        {
            return new OrderDetailsHardGood
            {
                HardGoodProductCodeId = hardGood.ProductCodeTId,
                ProductCodeName = hardGood.ProductCodeName,
                Quantity = hardGood.Quantity,
                LotNumbers = hardGood.LotNumbers
            };
        }
    }
}
