/*
 * Reads links between custom asset info types and sub actions from the reference database. While
 * converting each row, it adds the type's name and the sub action's action id. Those two values
 * come from the two injected repositories, so every converted row costs two further lookups on top
 * of the row itself.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class CustomAssetInfoTypeSubActionRepository : BaseRepository<CustomAssetInfoTypeSubActionsTable, CustomAssetInfoTypeSubAction>,
        ICustomAssetInfoTypeSubActionRepository
    {
        private readonly CustomAssetInfoTypeRepository customAssetInfoTypeRepository;
        private readonly SubActionRepository subActionRepository;

        public CustomAssetInfoTypeSubActionRepository(
            IDatabaseManager databaseManager,
            CustomAssetInfoTypeRepository customAssetInfoTypeRepository,
            SubActionRepository subActionRepository)
            : base(DatabaseType.Reference, databaseManager)
        {
            // Both repositories are kept for ConvertToModel, which calls them for every row it
            // converts.
            this.customAssetInfoTypeRepository = customAssetInfoTypeRepository;
            this.subActionRepository = subActionRepository;
        }

        protected override CustomAssetInfoTypeSubAction ConvertToModel(CustomAssetInfoTypeSubActionsTable table)
        {
            // CustomAssetInfoTypeName and ActionId are not stored on this table. They are fetched
            // here for each row.
            return new CustomAssetInfoTypeSubAction
            {
                Id = table.Id,
                CustomAssetInfoTypeId = table.CustomAssetInfoTypeId,
                CustomAssetInfoTypeName = GetCustomAssetInfoTypeName(table.CustomAssetInfoTypeId),
                SubActionId = table.SubActionId,
                ActionId = GetActionIdFor(table.SubActionId)
            };
        }

        private string GetCustomAssetInfoTypeName(int typeId)
        {
            var customAssetInfoType = customAssetInfoTypeRepository.Get(typeId);

            // A type id with no matching row gives a null name rather than an error.
            return customAssetInfoType?.Name;
        }

        private int GetActionIdFor(int subActionId)
        {
            var subAction = subActionRepository.Get(subActionId);

            // A sub action that cannot be found gives ActionId 0, so 0 here means no resolved
            // action.
            return subAction?.ActionId ?? 0;
        }
    }
}
