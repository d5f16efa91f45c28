using System.Text.Json;

namespace TelviNix.Mobile.Core.Services.Dpy;

/// <summary>
/// The one set of JSON options that a DPY request is written and a DPY response read with; the wire
/// names come from the JsonPropertyName attributes, and null values are written out.
/// </summary>
public static class DpyJsonSettings
{
    public static JsonSerializerOptions SerializerOptions { get; } = new JsonSerializerOptions();
}
