/*
 * Loads custom asset info options from local storage and converts each table row into a
 * CustomAssetInfoOption model. GetOptionsByTypeId returns the options for one type, sorted. GetAll
 * returns every option in the order the table yields them. Both methods read the rows into a list
 * before mapping, so the MapToModel calls run in memory rather than inside the table query.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories
{
    public class CustomAssetInfoOptionsRepository : ICustomAssetInfoOptionsRepository
    {
        private readonly IDatabaseManager databaseManager;

        public CustomAssetInfoOptionsRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        /// <summary>
        /// Sorts by SortOrder and breaks ties alphabetically by DisplayName. For example, options
        /// (2,"B"), (1,"Z") and (2,"A") come back as Z, A, B. An unknown typeId gives an empty
        /// list.
        /// </summary>
        public List<CustomAssetInfoOption> GetOptionsByTypeId(int typeId)
        {
            using (var connection = databaseManager.ConnectionFor<CustomAssetInfoOptionTable>())
            {
                return connection.Table<CustomAssetInfoOptionTable>()
                    .Where(c => c.TypeId == typeId)
                    .OrderBy(c => c.SortOrder).ThenBy(c => c.DisplayName)
                    .ToList()
                    .Select(MapToModel)
                    .ToList();
            }
        }

        public List<CustomAssetInfoOption> GetAll()
        {
            using (var connection = databaseManager.ConnectionFor<CustomAssetInfoOptionTable>())
            {
                return connection.Table<CustomAssetInfoOptionTable>().ToList().Select(MapToModel).ToList();
            }
        }

        /// <summary>
        /// Copies fields one to one, with the row's TypeId becoming CustomAssetInfoTypeId.
        /// </summary>
        private CustomAssetInfoOption MapToModel(CustomAssetInfoOptionTable row)
        {
            return new CustomAssetInfoOption
            {
                CustomAssetInfoTypeId = row.TypeId,
                DisplayName = row.DisplayName,
                Id = row.Id,
                SortOrder = row.SortOrder,
                ValueToStore = row.ValueToStore
            };
        }
    }
}
