/*
 * Holds the app update details: minimum and current versions per platform, effective and cache
 * dates, and a hide flag.
 */
using Newtonsoft.Json;

namespace TelviNix.Mobile.Models
{
    public class UpdateInfo
    {
        public int MinAndroidSdkVersion { get; set; }
        public long AndroidAppVersion { get; set; }

        /// <summary>
        /// The attributes fix the JSON names of the two iOS fields.
        /// </summary>
        [JsonProperty("minIosVersion")]
        public string minIOSVersion { get; set; }

        [JsonProperty("iosAppVersion")]
        public string IOSAppVersion { get; set; }
        public DateTime EffectiveDate { get; set; }
        public DateTime? CacheDate { get; set; }
        public bool HideUntilNextRefresh { get; set; }
    }
}
