using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace TelviNix.Mobile.UI.Actions;

/// <summary>
/// Reads and writes a persisted action by its serializable members. Members missing from stored
/// data keep their defaults and unknown stored members are skipped, so data written by another app
/// version can still be read back.
/// </summary>
public class PersistedActionConverter<T> : JsonConverter<T> where T : new()
{
    public override T ReadJson(JsonReader reader, Type objectType, T existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null)
        {
            return default;
        }

        var stored = JObject.Load(reader);
        var result = hasExistingValue && existingValue != null ? existingValue : new T();
        var contract = (JsonObjectContract)serializer.ContractResolver.ResolveContract(typeof(T));

        foreach (var property in contract.Properties.Where(p => !p.Ignored && p.Writable))
        {
            if (stored.TryGetValue(property.PropertyName, StringComparison.OrdinalIgnoreCase, out var token))
            {
                property.ValueProvider.SetValue(result, token.ToObject(property.PropertyType, serializer));
            }
        }

        return result;
    }

    public override void WriteJson(JsonWriter writer, T value, JsonSerializer serializer)
    {
        var contract = (JsonObjectContract)serializer.ContractResolver.ResolveContract(typeof(T));

        writer.WriteStartObject();
        foreach (var property in contract.Properties.Where(p => !p.Ignored && p.Readable))
        {
            writer.WritePropertyName(property.PropertyName);
            serializer.Serialize(writer, property.ValueProvider.GetValue(value));
        }

        writer.WriteEndObject();
    }
}
