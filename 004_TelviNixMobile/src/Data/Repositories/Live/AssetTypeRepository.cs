/*
 * Reads asset types from the live database by id and maps each row, including its group link, its
 * bulk-tank flag and the item number used for bulk fills.
 */
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
    public class AssetTypeRepository : BaseRepository<AssetTypeTable, AssetType>
    {
        public AssetTypeRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Live, databaseManager)
        {
        }

        /// <summary>
        /// Single-item lookup filtered on Id.
        /// </summary>
        public AssetType Get(int id)
        {
            return GetSingleItemAsModel(at => at.Id == id);
        }

        /// <summary>
        /// Copies AssetGroupId, which links the type to its group, next to the bulk-tank fields.
        /// </summary>
        protected override AssetType ConvertToModel(AssetTypeTable table)
        {
            return new AssetType
            {
                Id = table.Id,
                Name = table.Name,
                AssetGroupId = table.AssetGroupId,
                IsBulkTank = table.IsBulkTank,
                ItemNumberForBulkFills = table.ItemNumberForBulkFills
            };
        }
    }
}
