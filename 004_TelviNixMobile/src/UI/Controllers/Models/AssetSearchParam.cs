/*
 * Carries an asset lookup by id, tag or serial number; DisplayName builds a label from these and
 * is left out of JSON.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Models
{
    public class AssetSearchParam
    {
        public int? AssetId { get; set; }
        public Tag Tag { get; set; }
        public string SerialNumber { get; set; }

        [JsonIgnore]
        public string DisplayName => SerialNumber.ValueOr(Tag?.Value ?? AssetId.ToString());
    }
}
