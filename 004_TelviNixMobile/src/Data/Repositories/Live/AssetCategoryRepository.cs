/*
 * Looks up asset categories in the live database by id and maps each row to an AssetCategory
 * holding its id and name.
 */
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
    public class AssetCategoryRepository : BaseRepository<AssetCategoryTable, AssetCategory>
    {
        public AssetCategoryRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Live, databaseManager)
        {
        }

        /// <summary>
        /// Uses the base single-item lookup with an Id filter; the result comes from
        /// ConvertToModel.
        /// </summary>
        public AssetCategory Get(int id)
        {
            return GetSingleItemAsModel(ac => ac.Id == id);
        }

        /// <summary>
        /// Copies only the Id and Name columns.
        /// </summary>
        protected override AssetCategory ConvertToModel(AssetCategoryTable table)
        {
            return new AssetCategory
            {
                Id = table.Id,
                Name = table.Name
            };
        }
    }
}
