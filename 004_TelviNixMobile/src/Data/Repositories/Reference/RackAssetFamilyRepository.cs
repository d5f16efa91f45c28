/*
 * Reads links between racks and asset families from the reference database. It gives the families
 * for a rack, a count of them, and a check of whether a family belongs to a rack.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public class RackAssetFamilyRepository : BaseRepository<RackAssetFamilyTable, RackAssetFamily>
{
    public RackAssetFamilyRepository(IDatabaseManager databaseManager) : base(DatabaseType.Reference, databaseManager)
    {
    }

    protected override RackAssetFamily ConvertToModel(RackAssetFamilyTable table)
    {
        return new RackAssetFamily
        {
            AssetFamilyId = table.AssetFamilyId,
            RackId = table.RackId
        };
    }

    public int CountAssetFamilies(int? rackId)
    {
        // A null rack id returns 0 without querying the database.
        if (rackId.DoesNotHaveValue())
        {
            return 0;
        }
        return ExecuteScalar<int>($"select count(1) from RackAssetFamilies where RackId = {rackId.Value}");
    }

    public IEnumerable<RackAssetFamily> GetByRack(int rackId) => GetListAsModels(raf => raf.RackId == rackId);

    /// <summary>
    /// True when at least one link row pairs the given family with the given rack.
    /// </summary>
    public bool AssetFamilyIsForRackFilling(int assetFamilyId, int rackId) => GetListAsModels(raf => raf.AssetFamilyId == assetFamilyId && raf.RackId == rackId).Any();
}
