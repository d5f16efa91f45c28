namespace TelviNix.Mobile.Core.Services.Dpy.Inputs;

/// <summary>
/// The driver of a remission note: identity card number, full name and address.
/// </summary>
public class Driver
{
    public Driver(string numeroDocumentoIdentidad, string nombreCompleto, string tipoDocumentoIdentidad)
    {
        Cedula = numeroDocumentoIdentidad;
        FullName = nombreCompleto;
        Address = tipoDocumentoIdentidad;
    }

    public string Cedula { get; }

    public string FullName { get; }

    public string Address { get; }
}
