/*
 * Reads custom asset info options from the reference database by id, by type, or by type and
 * display name. A static ConvertFromTable does the row-to-model mapping, so it can be called
 * without a repository instance.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class CustomAssetInfoOptionsRepository : BaseRepository<CustomAssetInfoOptionTable, CustomAssetInfoOption>, ICustomAssetInfoOptionsRepository
    {
        public CustomAssetInfoOptionsRepository(IDatabaseManager databaseManager) : base(DatabaseType.Reference, databaseManager)
        {
        }

        public CustomAssetInfoOption Get(int id)
        {
            return GetSingleItemAsModel(caio => caio.Id == id);
        }

        public List<CustomAssetInfoOption> GetOptionsByTypeId(int typeId)
        {
            // Sorting happens in memory after the query, by SortOrder and then DisplayName.
            // Options with sort 1 named "B" and "A" come back as A then B.
            return GetListAsModels(caio => caio.TypeId == typeId).OrderBy(caio => caio.SortOrder).ThenBy(caio => caio.DisplayName).ToList();
        }

        public CustomAssetInfoOption GetByDisplayValue(int typeId, string displayValue)
        {
            // Display name must match exactly; if several options of the type share it, the first
            // row returned wins.
            return GetFirstItemAsModel(caio => caio.TypeId == typeId && caio.DisplayName == displayValue);
        }

        protected override CustomAssetInfoOption ConvertToModel(CustomAssetInfoOptionTable table)
        {
            return ConvertFromTable(table);
        }

        /// <summary>
        /// TypeId becomes CustomAssetInfoTypeId; the other fields copy across under the same names.
        /// </summary>
        static public CustomAssetInfoOption ConvertFromTable(CustomAssetInfoOptionTable table)
        {
            return new CustomAssetInfoOption
            {
                CustomAssetInfoTypeId = table.TypeId,
                DisplayName = table.DisplayName,
                Id = table.Id,
                SortOrder = table.SortOrder,
                ValueToStore = table.ValueToStore
            };
        }
    }
}
