/*
 * Looks up country codes for ranged track-number rules in the reference database, by id or by
 * exact code. Each RangedTrackNumCountryCodeTable row becomes the shared RangedTrackNumCode model,
 * which carries only the code and the id.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public class RangedTrackNumCountryCodeRepository(IDatabaseManager databaseManager)
    : BaseRepository<RangedTrackNumCountryCodeTable, RangedTrackNumCode>(DatabaseType.Reference, databaseManager),
        IRangedTrackNumCountryCodeRepository
{
    public RangedTrackNumCode Get(int id)
    {
        return GetSingleItemAsModel(rtncc => rtncc.Id == id);
    }

    public RangedTrackNumCode GetByCode(string countryCode)
    {
        return GetSingleItemAsModel(rtncc => rtncc.Code == countryCode);
    }

    protected override RangedTrackNumCode ConvertToModel(RangedTrackNumCountryCodeTable table)
    {
        return new RangedTrackNumCode
        {
            Code = table.Code,
            Id = table.Id
        };
    }
}
