/*
 * Fetches the electronic guide number stored in the Live database for one asset on one trip and
 * truck. Each matching row is mapped to an ElectronicGuideNumber model.
 */
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.ElectronicGuideNumbers;

namespace TelviNix.Mobile.Data.Repositories.Live;
public class ElectronicGuideNumbersRepository : BaseRepository<ElectronicGuideNumbersTable, ElectronicGuideNumber>, IElectronicGuideNumbersRepository
{
    public ElectronicGuideNumbersRepository(IDatabaseManager databaseManager) : base(DatabaseType.Live, databaseManager)
    {
    }

    protected override ElectronicGuideNumber ConvertToModel(ElectronicGuideNumbersTable table) => new ElectronicGuideNumber
    {
        AssetId = table.AssetId,
        TripNumber = table.TripNumber,
        TruckId = table.TruckId,
        Value = table.Value
    };

    public ElectronicGuideNumber? GetFor(int assetId, string tripNumber, int truckLocationId)
    {
        // Trip numbers are compared after upper-casing both sides, so "t12" finds "T12". The
        // truckLocationId argument is matched against the TruckId column.
        return GetSingleItemAsModel(egn => egn.AssetId == assetId && egn.TripNumber.ToUpper() == tripNumber.ToUpper() && egn.TruckId == truckLocationId);
    }
}
