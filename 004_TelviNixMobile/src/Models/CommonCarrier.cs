/*
 * A carrier choice shown in a selection list, with a validation pattern and message; the
 * ISelectableItem members are kept out of JSON.
 */
using Newtonsoft.Json;

namespace TelviNix.Mobile.Models
{
    public class CommonCarrier : ISelectableItem
    {
        public int Id { get; set; }
        public string CarrierName { get; set; }
        public string ValidationPattern { get; set; }
        public string ValidationMessage { get; set; }
        [JsonIgnore] public bool AllowCarrierNameNotInSystem { get; set; }

        /// <summary>
        /// ItemId and ItemDescription have no setter or initializer, so they always read null; the
        /// list displays CarrierName.
        /// </summary>
        [JsonIgnore] public int? ItemId { get; }
        [JsonIgnore] public string ItemDisplayName { get { return CarrierName; } }
        [JsonIgnore] public string ItemDescription { get; }
    }
}
