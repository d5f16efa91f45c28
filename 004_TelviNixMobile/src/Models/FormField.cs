using Newtonsoft.Json;
using TelviNix.Mobile.Extensions.Domain;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// One field of a dynamic form; its configuration is kept as the stored JSON and read through
    /// Config.
    /// </summary>
    public class FormField
    {
        private FormFieldConfig config;

        public int Id { get; set; }
        public int FormId { get; set; }
        public string FieldName { get; set; }
        public string ConfigurationJson { get; set; }

        /// <summary>
        /// Deserialized once on first read; an empty configuration gives default values.
        /// </summary>
        [JsonIgnore]
        public FormFieldConfig Config => config ??= ConfigurationJson.DeserializeToObject<FormFieldConfig>() ?? new FormFieldConfig();
    }
}
