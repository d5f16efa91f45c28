namespace TelviNix.Mobile.Core.Services.Dpy.Inputs;

/// <summary>
/// The vehicle of a remission note: its type, brand, license plate, the carrier's fiscal address
/// and the carrier it belongs to.
/// </summary>
public class Truck
{
    public Truck(string numeroMatricula, string numeroPlaca, string numeroPrecinto, string tipoIdentificacionRemitente, CarrierKey carrierKey)
    {
        Type = numeroMatricula;
        Brand = numeroPlaca;
        LicensePlate = numeroPrecinto;
        FiscalAddress = tipoIdentificacionRemitente;
        Carrier = carrierKey;
    }

    public string Type { get; }

    public string Brand { get; }

    public string LicensePlate { get; }

    public string FiscalAddress { get; }

    public CarrierKey Carrier { get; }
}
