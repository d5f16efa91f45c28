/*
 * Holds the DPY service reply read from JSON. Each property maps to its exact wire name, and
 * strings default to empty, so an absent field reads as "" rather than null.
 */
using System.Text.Json.Serialization;

namespace TelviNix.Mobile.Core.Services.Dpy;

public class DpyResponse
{
    [JsonPropertyName("numeroComprobante")] public string NumeroComprobante { get; set; } = "";
    [JsonPropertyName("codigoControl")] public string CodigoControl { get; set; } = "";
    [JsonPropertyName("numeroTimbrado")] public string NumeroTimbrado { get; set; } = "";
    [JsonPropertyName("estadoResultado")] public string EstadoResultado { get; set; } = "";
    [JsonPropertyName("descripcionResultado")] public string DescripcionResultado { get; set; } = "";
    [JsonPropertyName("QR")] public string Qr { get; set; } = "";
    [JsonPropertyName("xmlContent")] public string XmlContent { get; set; } = "";

    /// <summary>
    /// Only the exact string "0" counts as success; an empty status counts as failure.
    /// </summary>
    [JsonIgnore] public bool   IsSuccess => EstadoResultado == "0";
    /// <summary>
    /// When the returned number is blank, it falls back to deriving the number from CodigoControl
    /// through DpyCdc.
    /// </summary>
    [JsonIgnore] public string EffectiveNumeroComprobante =>
        !string.IsNullOrWhiteSpace(NumeroComprobante)
            ? NumeroComprobante
            : DpyCdc.NumeroComprobanteFrom(CodigoControl);
}
