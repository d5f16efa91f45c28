/*
 * Holds the version stamps stored with a persisted action; with opt-in serialization only the
 * three JsonProperty members are written, through the custom PersistedActionConverter.
 */
using Newtonsoft.Json;

namespace TelviNix.Mobile.UI.Actions
{
    [JsonObject(MemberSerialization.OptIn)]
    [JsonConverter(typeof(PersistedActionConverter<RecoverableAction>))]
    public class RecoverableAction : IRecoverableAction
    {
        [JsonProperty(nameof(DataVersion))]
        public int DataVersion { get; set; }
		
		[JsonProperty(nameof(AppVersionOnCreate))]
        public string AppVersionOnCreate { get; set; }

        [JsonProperty(nameof(AppVersionOnSave))]
        public string AppVersionOnSave { get; set; }
    }
}
