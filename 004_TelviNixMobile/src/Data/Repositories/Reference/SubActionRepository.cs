/*
 * Loads sub-actions from the reference database. Each row is mapped to a SubAction, its group is
 * resolved by id when one is set, and its use-state filter text is expanded into the list of valid
 * use states.
 */
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class SubActionRepository : BaseRepository<SubActionTable, SubAction>
    {
        private readonly SubActionGroupRepository subActionGroupRepository;

        public SubActionRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Reference, databaseManager)
        {
            // The group repository comes from the IoC container rather than from the constructor
            // parameters, so it must be registered before this repository is built.
            subActionGroupRepository = IoC.Resolve<SubActionGroupRepository>();
        }

        public SubAction Get(int id)
        {
            return GetSingleItemAsModel(sa => sa.Id == id);
        }

        protected override SubAction ConvertToModel(SubActionTable table)
        {
            var subAction = new SubAction
            {
                Id = table.Id,
                ActionId = table.ActionId,
                Name = table.Name,
                SortOrder = table.SortOrder,
                LimitToSingleAsset = table.LimitToSingleAsset
            };

            // When no group id is set, SubActionGroup keeps its default value.
            if (table.SubActionGroupId.HasValue)
            {
                subAction.SubActionGroup = subActionGroupRepository.Get(table.SubActionGroupId.Value);
            }

            // An empty filter, or the value "-1", leaves ValidUseStates as the model initialized
            // it. Any other text is parsed into integer ids, and those ids are appended.
            if (table.UseStateIdFilter.HasValue() && table.UseStateIdFilter != "-1")
            {
                var useStateIdList = table.UseStateIdFilter.ToIntegerList();
                subAction.ValidUseStates.AddRange(useStateIdList);
            }

            return subAction;
        }
    }
}
