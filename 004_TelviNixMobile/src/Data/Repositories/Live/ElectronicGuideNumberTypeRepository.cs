/*
 * Reads electronic guide number types from the Reference database, not the Live one. It offers
 * them as a list or as a lookup keyed by Id.
 */
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.ElectronicGuideNumbers;

namespace TelviNix.Mobile.Data.Repositories.Live;
public class ElectronicGuideNumberTypeRepository : BaseRepository<ElectronicGuideNumberTypesTable, ElectronicGuideNumberType>, IElectronicGuideNumberTypeRepository
{
    public ElectronicGuideNumberTypeRepository(IDatabaseManager databaseManager) : base(DatabaseType.Reference, databaseManager)
    {
    }

    protected override ElectronicGuideNumberType ConvertToModel(ElectronicGuideNumberTypesTable table) => new ElectronicGuideNumberType
    {
        Id = table.Id,
        Description = table.Description,
        ClientGivenName = table.ClientGivenName,
        DisplayIndex = table.DisplayIndex
    };

    /// <summary>
    /// Built with ToDictionary, so two types that share an Id would throw ArgumentException. An
    /// empty table gives an empty map.
    /// </summary>
    public IDictionary<int, ElectronicGuideNumberType> GetAllAsMap() => GetAll().ToDictionary(t => t.Id, t => t);
}
