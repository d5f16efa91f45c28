/*
 * Fetches sub-action groups by id from the reference database and maps each to a SubActionGroup
 * holding only its id and name. SubActionRepository uses it to fill in a sub-action's group.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public class SubActionGroupRepository(IDatabaseManager databaseManager)
    : BaseRepository<SubActionGroupTable, SubActionGroup>(DatabaseType.Reference, databaseManager)
{
    public SubActionGroup Get(int id)
    {
        return GetSingleItemAsModel(group => group.Id == id);
    }

    protected override SubActionGroup ConvertToModel(SubActionGroupTable table)
    {
        return new SubActionGroup
        {
            Id = table.Id,
            Name = table.Name
        };
    }
}
