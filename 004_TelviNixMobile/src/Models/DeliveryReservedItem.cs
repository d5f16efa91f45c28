/*
 * Display data for a reserved delivery item listed among entered assets. IsInContainer and
 * IsNotInContainer are separate settable flags.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace TelviNix.Mobile.Models
{
    public class DeliveryReservedItem : IEnteredAsset
    {
        public string DisplayDirection { get; set; }

        public string DisplayName { get; set; }

        public int DisplayQuantity { get; set; }

        public string Description { get; set; }
        
        public bool IsInContainer { get; set; }

        public bool IsNotInContainer { get; set; }

        public List<MessageViewModel> Messages { get; set; }

        /// <summary>
        /// Reserved items can always be selected, so this is false and the message below is empty.
        /// </summary>
        [JsonIgnore]
        public bool IsSelectionDisallowed => false;

        [JsonIgnore]
        public string SelectionDisallowedMessage => string.Empty;
    }
}
