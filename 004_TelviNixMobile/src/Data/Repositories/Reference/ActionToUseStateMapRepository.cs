/*
 * Reads from the reference database which use states an action permits, turning each map row into
 * an ActionToUseStateMap model.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class ActionToUseStateMapRepository : BaseRepository<ActionToUseStateMapTable, ActionToUseStateMap>
    {
        public ActionToUseStateMapRepository(IDatabaseManager databaseManager) : base(DatabaseType.Reference, databaseManager) {}

        public IEnumerable<int> GetAllowedUseStatesFor(int actionId)
        {
            // Only UseStateId is selected, so Id and ActionId on the mapped rows keep their
            // defaults and only UseStateId is read back. Duplicate rows come back as duplicates,
            // in the order SQLite returns them.
            return QueryItemsAsModels(
                @"select UseStateId
                                   from ActionToUseStateMap
                                   where ActionId = ?", actionId).Select(map => map.UseStateId);
        }

        protected override ActionToUseStateMap ConvertToModel(ActionToUseStateMapTable table)
        {
            return new ActionToUseStateMap
            {
                ActionId = table.ActionId,
                Id = table.Id,
                UseStateId = table.UseStateId
            };
        }
    }
}
