/*
 * A service line entered on an action, with its product code, resolution code, serial number,
 * notes and location, shown in item lists through IEnteredItem. The members marked JsonIgnore are
 * display values that are worked out on each read.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ServiceStack;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Models
{
    public class ServiceItemEntry : IEnteredItem
    {
        public ServiceProductCode ServiceProductCode { get; set; }
        public DeliveryServiceReasonCode ResolutionCode { get; set; }
        public string SerialNumber { get; set; }
        public string Notes { get; set; }
        public List<MessageViewModel> Messages { get; set; }
        public Geolocation Geolocation { get; set; }
        public bool IsInContainer { get; set; }
        /// <summary>
        /// Starts at -1 until a line number is set.
        /// </summary>
        public decimal LineNumber { get; set; } = decimal.MinusOne;

        [JsonIgnore]
        public string DisplayDirection => LocalizableStrings.ServiceOneItem;
        [JsonIgnore]
        public string DisplayName => ServiceProductCode.Name;
        /// <summary>
        /// Gives null when the description matches the name ignoring case, so the same text is not
        /// shown twice: name "Repair" with description "REPAIR" shows no description.
        /// </summary>
        [JsonIgnore]
        public string Description => ServiceProductCode?.Description.NullOr(desc => desc.EqualsIgnoreCase(ServiceProductCode.Name) ? null : desc);
        [JsonIgnore]
        public bool IsNotInContainer => true;
        [JsonIgnore]
        public bool IsSelectionDisallowed => false;
        [JsonIgnore]
        public string SelectionDisallowedMessage => string.Empty;
    }
    
    [System.Serializable]
    public class ServiceProductCode
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int? SubActionId { get; set; }
        public bool IsHardGoodsRequired { get; set; }
    }
}
