/*
 * Reads asset types from the local database and turns each row into an AssetType model holding its
 * id, name, parent group id and bulk-tank flag. Each method opens its own connection and disposes
 * it before returning.
 */
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using System.Collections.Generic;
using System.Linq;

namespace TelviNix.Mobile.Data.Repositories
{
    public class AssetTypeRepository
    {
        private readonly IDatabaseManager _databaseManager;

        public AssetTypeRepository(IDatabaseManager databaseManager)
        {
            _databaseManager = databaseManager;
        }

        public AssetType Get(int id)
        {
            using (var connection = _databaseManager.ConnectionFor<AssetTypeTable>())
            {
                // The query runs at ToList; the in-memory projection then feeds SingleOrDefault,
                // which gives null for an unknown id and throws if more than one row has it.
                return connection.Table<AssetTypeTable>().
                    Where(at => at.Id == id).ToList().
                    Select(at => new AssetType
                    {
                        Id = at.Id,
                        AssetGroupId = at.AssetGroupId,
                        Name = at.Name,
                        IsBulkTank = at.IsBulkTank
                    }).
                    SingleOrDefault();
            }
        }

        public IEnumerable<AssetType> GetAll()
        {
            using (var connection = _databaseManager.ConnectionFor<AssetTypeTable>())
            {
                // Rows are read while the connection is open, and the mapping to models is
                // deferred until the caller enumerates the returned sequence.
                return connection.Table<AssetTypeTable>().ToList().Select(at => new AssetType
                {
                    Id = at.Id,
                    Name = at.Name,
                    AssetGroupId = at.AssetGroupId,
                    IsBulkTank = at.IsBulkTank
                });
            }
        }
    }
}
