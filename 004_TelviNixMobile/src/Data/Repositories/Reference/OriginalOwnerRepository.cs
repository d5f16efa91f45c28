/*
 * Reads original owners from the reference database and maps each row to a model holding only its
 * id and name, with the querying left to the shared base class.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public class OriginalOwnerRepository : BaseRepository<OriginalOwnerTable, OriginalOwner>
{
    public OriginalOwnerRepository(IDatabaseManager databaseManager) : base(DatabaseType.Reference, databaseManager)
    {
    }

    protected override OriginalOwner ConvertToModel(OriginalOwnerTable table)
    {
        return new OriginalOwner
        {
            Id = table.Id,
            Name = table.Name
        };
    }
}
