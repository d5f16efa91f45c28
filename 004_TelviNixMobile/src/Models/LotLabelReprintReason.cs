/*
 * Holds the reason chosen for reprinting a lot label, plus free-text details that are required
 * when the reason is the other choice.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    public class LotLabelReprintReason
    {
        public string Reason { get; set; }
        public string Details { get; set; }
        public bool IsOtherReason { get; set; }

        [JsonIgnore]
        public bool IsNotOtherReason => !IsOtherReason;

        /// <summary>
        /// Valid when a reason is set and, for the other choice, details are filled in as well.
        /// </summary>
        [JsonIgnore]
        public bool IsValid => Reason.HasValue() && (IsNotOtherReason || Details.HasValue());

        public LotLabelReprintReason Clone()
        {
            return new LotLabelReprintReason
            {
                Details = Details,
                IsOtherReason = IsOtherReason,
                Reason = Reason
            };
        }
    }
}
