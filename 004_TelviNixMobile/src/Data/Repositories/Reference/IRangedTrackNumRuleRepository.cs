/*
 * Returns all ranged track number rules in one enumeration.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface IRangedTrackNumRuleRepository
{
    IEnumerable<RangedTrackNumRule> GetAll();
}
