/*
 * Serves as the shared base for entered assets, such as ship or return entries. It keeps the data
 * that is serialized: product codes, entry time, location, direction flags, messages and line
 * number. Properties marked JsonIgnore are worked out from that data when read and are left out of
 * the JSON. Subclasses must supply the display direction, name and quantity, and they can build
 * the direction text with GetDirection.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Newtonsoft.Json;
using ServiceStack;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Models
{
    public abstract class AssetEntryBase : IAssetEntry, ILocatable, IDeliverable, IEnteredAsset, IEnteredItem, IHasEnteredItemProductCode
    {
        public ProductCode? ProductCode { get; set; }

        public ProductCode? NewProductCode { get; set; }

        public DateTime EnteredAt { get; set; }

        public Geolocation? Geolocation { get; set; }

        public bool IsInContainer { get; set; }

        public bool IsShip { get; set; }

        public bool IsTransferFromRelatedHolder { get; set; }

        public bool IsFullReturn { get; set; }

        public List<MessageViewModel>? Messages { get; set; }

        /// <summary>
        /// Defaults to allowing selection; subclasses override this and SelectionDisallowedMessage
        /// together to block an entry and explain why.
        /// </summary>
        [JsonIgnore]
        public virtual bool IsSelectionDisallowed { get { return false; } }

        [JsonIgnore]
        public virtual string SelectionDisallowedMessage { get { return string.Empty; } }

        [JsonIgnore]
        public bool IsReturn
        {
            // Only two directions exist, so any entry that is not a ship is a return.
            get { return !IsShip; }
        }

        [JsonIgnore]
        public ProductCode? DisplayProductCode { get; set; }

        [JsonIgnore]
        public virtual string? ItemProductCode
        {
            // A DisplayProductCode that has been set takes precedence over ProductCode; when both
            // are null the result is null.
            get { return DisplayProductCode?.Name ?? ProductCode?.Name; }
        }

        [JsonIgnore]
        public virtual string? ItemProductCodeDescription
        {
            get
            {
                // Returns null when there is no product code, and also when the description only
                // repeats the code's name, ignoring case. For example, a name "ABC" with
                // description "abc" gives null.
                return ProductCode?.Description.NullOr(it => it.EqualsIgnoreCase(ProductCode.Name) ? null : it);
            }
        }

        [JsonIgnore]
        public virtual string? Description
        {
            get { return ItemProductCodeDescription; }
        }

        [JsonIgnore]
        public bool IsNotInContainer
        {
            get { return !IsInContainer; }
        }

        [JsonIgnore]
        public bool IsBulkDelivery
        {
            // Depends on the concrete type, so only a BulkTankEntry that is being shipped counts
            // as a bulk delivery.
            get { return IsShip && this is BulkTankEntry; }
        }

        /// <summary>
        /// Starts at -1 until a caller assigns a line number.
        /// </summary>
        public decimal LineNumber { get; set; } = decimal.MinusOne;

        [JsonIgnore]
        public abstract string DisplayDirection { get; }

        [JsonIgnore]
        public abstract string DisplayName { get; }

        [JsonIgnore]
        public abstract int DisplayQuantity { get; }

        protected string GetDirection()
        {
            return IsShip ? LocalizableStrings.ModeShip : LocalizableStrings.ModeReturn;
        }
    }
}
