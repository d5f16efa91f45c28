/*
 * Reads asset groups from the live database by id and maps each row to an AssetGroup with its name
 * and the id of its category.
 */
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
    public class AssetGroupRepository : BaseRepository<AssetGroupTable, AssetGroup>
    {
        public AssetGroupRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Live, databaseManager)
        {
        }

        /// <summary>
        /// Single-item lookup on the group Id, converted through ConvertToModel.
        /// </summary>
        public AssetGroup Get(int id)
        {
            return GetSingleItemAsModel(ag => ag.Id == id);
        }

        /// <summary>
        /// Carries AssetCategoryId, so a caller can walk from the group up to its category.
        /// </summary>
        protected override AssetGroup ConvertToModel(AssetGroupTable table)
        {
            return new AssetGroup
            {
                Id = table.Id,
                Name = table.Name,
                AssetCategoryId = table.AssetCategoryId
            };
        }
    }
}
