/*
 * Reads country codes, held in the same RangedTrackNumCode type as issuer codes, by id, by code,
 * or all.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface IRangedTrackNumCountryCodeRepository
{
    RangedTrackNumCode Get(int id);
    RangedTrackNumCode GetByCode(string countryCode);
    IEnumerable<RangedTrackNumCode> GetAll();
}
