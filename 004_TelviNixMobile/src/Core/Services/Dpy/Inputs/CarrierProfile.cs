namespace TelviNix.Mobile.Core.Services.Dpy.Inputs;

/// <summary>
/// The carrier of a remission note: legal name, tax id (RUC) and transport type, one per
/// <see cref="CarrierKey"/>.
/// </summary>
public class CarrierProfile
{
    private CarrierProfile(string legalName, string ruc, int transportType)
    {
        LegalName = legalName;
        Ruc = ruc;
        TransportType = transportType;
    }

    public string LegalName { get; }

    public string Ruc { get; }

    /// <summary>
    /// One of <see cref="DpyConstants.TransportType"/>.
    /// </summary>
    public int TransportType { get; }

    /// <summary>
    /// Draravo is the issuing company itself, so its transport is its own; Nsa is a third-party
    /// carrier.
    /// </summary>
    public static CarrierProfile ForKey(CarrierKey key) => key switch
    {
        CarrierKey.Draravo => new CarrierProfile(DpyConstants.Carriers.DraravoLegalName, DpyConstants.Carriers.DraravoRuc, DpyConstants.TransportType.Own),
        _ => new CarrierProfile(DpyConstants.Carriers.NsaLegalName, DpyConstants.Carriers.NsaRuc, DpyConstants.TransportType.ThirdParty)
    };
}
