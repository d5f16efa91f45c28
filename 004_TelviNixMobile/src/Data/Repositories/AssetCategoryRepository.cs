/*
 * Reads asset categories from the local database and turns each stored row into an AssetCategory
 * model that holds only the id and the name. Each call opens its own connection through the
 * database manager and disposes it before returning.
 */
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using System.Collections.Generic;
using System.Linq;

namespace TelviNix.Mobile.Data.Repositories
{
    public class AssetCategoryRepository
    {
        private readonly IDatabaseManager _databaseManager;

        public AssetCategoryRepository(IDatabaseManager databaseManager)
        {
            _databaseManager = databaseManager;
        }

        public AssetCategory Get(int id)
        {
            using (var connection = _databaseManager.ConnectionFor<AssetCategoryTable>())
            {
                // ToList runs the filtered query, so the mapping is done in memory;
                // SingleOrDefault returns null when no row has this id and throws when more than
                // one does.
                return connection.Table<AssetCategoryTable>().
                    Where(at => at.Id == id).ToList().
                    Select(ac => new AssetCategory
                    {
                        Id = ac.Id,
                        Name = ac.Name
                    }).
                    SingleOrDefault();
            }
        }

        public IEnumerable<AssetCategory> GetAll()
        {
            using (var connection = _databaseManager.ConnectionFor<AssetCategoryTable>())
            {
                // All rows are read before the connection is disposed; the projection into models
                // runs lazily over that in-memory list each time the caller enumerates the result.
                return connection.Table<AssetCategoryTable>().ToList().Select(ac => new AssetCategory
                {
                    Id = ac.Id,
                    Name = ac.Name
                });
            }
        }
    }
}
