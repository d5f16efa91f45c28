// Stand-in of Microsoft.Azure.NotificationHubs (not served here): the members that the core calls.
using System.Text.Json.Serialization;

namespace Microsoft.Azure.NotificationHubs
{
    /// <summary>
    /// One device registered on a notification hub: its push channel and the tags it listens to.
    /// </summary>
    public class Installation
    {
        [JsonPropertyName("installationId")]
        public string InstallationId { get; set; }

        [JsonPropertyName("pushChannel")]
        public string PushChannel { get; set; }

        [JsonPropertyName("platform")]
        [JsonConverter(typeof(PlatformConverter))]
        public NotificationPlatform Platform { get; set; }

        [JsonPropertyName("expirationTime")]
        public DateTime? ExpirationTime { get; set; }

        [JsonPropertyName("tags")]
        public IList<string> Tags { get; set; }

        /// <summary>
        /// Writes the platform as the hub's REST API names it ("apns", "fcmv1").
        /// </summary>
        private sealed class PlatformConverter : JsonConverter<NotificationPlatform>
        {
            public override NotificationPlatform Read(ref System.Text.Json.Utf8JsonReader reader, Type typeToConvert, System.Text.Json.JsonSerializerOptions options)
            {
                return Enum.Parse<NotificationPlatform>(reader.GetString(), ignoreCase: true);
            }

            public override void Write(System.Text.Json.Utf8JsonWriter writer, NotificationPlatform value, System.Text.Json.JsonSerializerOptions options)
            {
                writer.WriteStringValue(value.ToString().ToLowerInvariant());
            }
        }
    }
}
