/*
 * Reads the selectable options of a custom info type from the reference database. It returns one
 * option by id, or all options for a type sorted by display name. The table's TypeId column is
 * exposed on the model as CustomAssetInfoTypeId.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using System.Collections.Generic;
using System.Linq;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class CustomInfoOptionsRepository : BaseRepository<CustomInfoOptionTable, CustomInfoOption>
    {
        public CustomInfoOptionsRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Reference, databaseManager)
        {
        }

		public CustomInfoOption Get(int id)
		{
			return GetSingleItemAsModel(cio => cio.Id == id);
		}

        public List<CustomInfoOption> GetOptionsByTypeId(int typeId)
        {
            // Sorting happens in memory, after every matching row has been converted, using the
            // default string comparison on DisplayName.
            return GetListAsModels(cio => cio.TypeId == typeId)
                .OrderBy(cp => cp.DisplayName)
                .ToList();
        }

        protected override CustomInfoOption ConvertToModel(CustomInfoOptionTable table)
        {
            return new CustomInfoOption
            {
                CustomAssetInfoTypeId = table.TypeId,
                DisplayName = table.DisplayName,
                Id = table.Id,
                ValueToStore = table.ValueToStore
            };
        }
    }
}
