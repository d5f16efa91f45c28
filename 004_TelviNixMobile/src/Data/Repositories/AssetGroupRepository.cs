/*
 * Reads asset groups from the local database and turns each row into an AssetGroup model holding
 * its id, name and parent category id. Each call uses its own connection, which is disposed before
 * the method returns.
 */
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using System.Collections.Generic;
using System.Linq;

namespace TelviNix.Mobile.Data.Repositories
{
    public class AssetGroupRepository
    {
        private readonly IDatabaseManager _databaseManager;

        public AssetGroupRepository(IDatabaseManager databaseManager)
        {
            _databaseManager = databaseManager;
        }

        public AssetGroup Get(int id)
        {
            using (var connection = _databaseManager.ConnectionFor<AssetGroupTable>())
            {
                // ToList runs the query before the in-memory mapping; the result is null for an
                // unknown id, and the call throws if the id is duplicated.
                return connection.Table<AssetGroupTable>().
                    Where(ag => ag.Id == id).ToList().
                    Select(ag => new AssetGroup
                    {
                        Id = ag.Id,
                        AssetCategoryId = ag.AssetCategoryId,
                        Name = ag.Name
                    }).
                    SingleOrDefault();
            }
        }

        public IEnumerable<AssetGroup> GetAll()
        {
            using (var connection = _databaseManager.ConnectionFor<AssetGroupTable>())
            {
                // Rows are materialized while the connection is open; the projection is deferred
                // and runs over that list whenever the result is enumerated.
                return connection.Table<AssetGroupTable>().ToList().Select(ag => new AssetGroup
                {
                    Id = ag.Id,
                    Name = ag.Name,
                    AssetCategoryId = ag.AssetCategoryId
                });
            }
        }
    }
}
