namespace TelviNix.Mobile.Core.Services.Dpy.Inputs;

/// <summary>
/// The issuing company's data of a remission note: its tax id (RUC) and its stamp (timbrado) with
/// the stamp's start date in the DPY date format.
/// </summary>
public class DeviceConfig
{
    public DeviceConfig(string rucEmpresa, long timbrado, string timbradoStartDate)
    {
        RucEmpresa = rucEmpresa;
        Timbrado = timbrado;
        TimbradoStartDate = timbradoStartDate;
    }

    public string RucEmpresa { get; }

    public long Timbrado { get; }

    public string TimbradoStartDate { get; }
}
