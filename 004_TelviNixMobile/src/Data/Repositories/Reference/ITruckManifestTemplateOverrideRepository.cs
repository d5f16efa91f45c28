/*
 * Returns the truck manifest template overrides for one location.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface ITruckManifestTemplateOverrideRepository
{
    IEnumerable<TruckManifestTemplateOverride> GetOverridesByLocation(int locationId);
}
