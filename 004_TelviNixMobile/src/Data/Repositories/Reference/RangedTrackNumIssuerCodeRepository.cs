/*
 * Looks up issuer codes for ranged track-number rules in the reference database, by id or by exact
 * code. Each row maps to the same RangedTrackNumCode model that the country-code repository
 * produces, holding only the code and the id.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public class RangedTrackNumIssuerCodeRepository(IDatabaseManager databaseManager)
    : BaseRepository<RangedTrackNumIssuerCodeTable, RangedTrackNumCode>(DatabaseType.Reference, databaseManager),
        IRangedTrackNumIssuerCodeRepository
{
    public RangedTrackNumCode Get(int id)
    {
        return GetSingleItemAsModel(rtnic => rtnic.Id == id);
    }

    public RangedTrackNumCode GetByCode(string issuerCode)
    {
        return GetSingleItemAsModel(rtnic => rtnic.Code == issuerCode);
    }

    protected override RangedTrackNumCode ConvertToModel(RangedTrackNumIssuerCodeTable table)
    {
        return new RangedTrackNumCode
        {
            Code = table.Code,
            Id = table.Id
        };
    }
}
