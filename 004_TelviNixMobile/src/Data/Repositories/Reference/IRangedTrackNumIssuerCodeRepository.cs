/*
 * Reads issuer codes as RangedTrackNumCode records by id, by code string, or all together.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface IRangedTrackNumIssuerCodeRepository
{
    RangedTrackNumCode Get(int id);
    RangedTrackNumCode GetByCode(string issuerCode);
    IEnumerable<RangedTrackNumCode> GetAll();
}
