using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// A quantity of one hard good, always shipped. UniqueId tells two entries apart even when
    /// every other value is the same.
    /// </summary>
    public class HardGoodEntry : IEnteredHardGood, ILocatable
    {
        public Guid UniqueId { get; set; } = Guid.NewGuid();
        public HardGoodProductCode HardGoodProductCode { get; set; }
        public decimal Quantity { get; set; }
        public string LotNumber { get; set; }
        public List<LotNumberWithDecimalQuantity> LotNumberWithQuantity { get; set; }
        public string Notes { get; set; }
        public int? OrderItemOwnerFlagId { get; set; }
        public Geolocation Geolocation { get; set; }
        public bool IsInContainer { get; set; }
        public List<MessageViewModel> Messages { get; set; }

        /// <summary>
        /// Minus one until a line number is given, as for asset entries.
        /// </summary>
        public decimal LineNumber { get; set; } = decimal.MinusOne;

        [JsonIgnore]
        public int HardGoodProductCodeId => HardGoodProductCode?.Id ?? 0;

        [JsonIgnore]
        public bool HasQuantity => Quantity > 0;

        [JsonIgnore]
        public decimal DisplayQuantity => Quantity;

        [JsonIgnore]
        public string DisplayName => HardGoodProductCode?.Name;

        [JsonIgnore]
        public string Description => HardGoodProductCode?.Description;

        [JsonIgnore]
        public string DisplayDirection => LocalizableStrings.ModeShip;

        [JsonIgnore]
        public bool IsNotInContainer => !IsInContainer;

        [JsonIgnore]
        public bool IsSelectionDisallowed => false;

        [JsonIgnore]
        public string SelectionDisallowedMessage => string.Empty;
    }
}
