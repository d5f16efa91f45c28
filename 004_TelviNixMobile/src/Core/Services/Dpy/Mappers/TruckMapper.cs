using TelviNix.Mobile.Core.Services.Dpy.Inputs;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Services.Dpy.Mappers;

public static class TruckMapper
{
    public static Inputs.Truck ToInput(TelviNix.Mobile.Models.Truck truck)
    {
        return new Inputs.Truck(
            numeroMatricula: truck.CustomInfo.ValueForTypeId(389),
            numeroPlaca: truck.CustomInfo.ValueForTypeId(390),
            numeroPrecinto: truck.CustomInfo.ValueForTypeId(361),
            tipoIdentificacionRemitente: truck.CustomInfo.ValueForTypeId(392),
            carrierKey: ResolveCarrierKey(truck));
    }

    /// <summary>
    /// Uses the same key rule as ToInput, so the profile always matches the truck input's carrier
    /// key.
    /// </summary>
    public static CarrierProfile ResolveCarrierProfile(TelviNix.Mobile.Models.Truck truck)
    {
        return CarrierProfile.ForKey(ResolveCarrierKey(truck));
    }

    /// <summary>
    /// Only these two exact affiliation strings select Draravo; any other value, including an
    /// empty one or a case variant, falls back to Nsa.
    /// </summary>
    private static CarrierKey ResolveCarrierKey(TelviNix.Mobile.Models.Truck truck)
    {
        var driverAffiliation = truck.CustomInfo.ValueForTypeId(391);
        return driverAffiliation is "DRARAVO" or "INDUSTRIA PARAGUAYA DE GASES SRL"
            ? CarrierKey.Draravo
            : CarrierKey.Nsa;
    }
}
