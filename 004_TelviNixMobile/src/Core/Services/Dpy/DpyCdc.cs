/*
 * Turns a 44-digit cdc into a receipt number by cutting three fixed slices and joining them with
 * dashes; any other input gives an empty string.
 */
using System.Linq;

namespace TelviNix.Mobile.Core.Services.Dpy;

public static class DpyCdc
{
    private const int CdcLength = 44;
    private const int EstablecimientoStart = 11;
    private const int PuntoExpedicionStart = 14;
    private const int NumeroStart = 17;

    private const int SegmentLength = 3;
    private const int NumeroLength = 7;

    public static string NumeroComprobanteFrom(string cdc)
    {
        if (!IsWellFormed(cdc))
        {
            return string.Empty;
        }

        var establecimiento = cdc.Substring(EstablecimientoStart, SegmentLength);
        var puntoExpedicion = cdc.Substring(PuntoExpedicionStart, SegmentLength);
        var numero = cdc.Substring(NumeroStart, NumeroLength);

        // Example: if characters 11–13 are 001, 14–16 are 002 and 17–23 are 0000123, the result is
        // 001-002-0000123.
        return $"{establecimiento}-{puntoExpedicion}-{numero}";
    }

    private static bool IsWellFormed(string cdc)
    {
        return cdc != null && cdc.Length == CdcLength && cdc.All(char.IsDigit);
    }
}
