/*
 * Reads from the local SQLite ActionToUseStateMap table the use-state ids mapped to one action id.
 * Each call opens its own connection through the injected database manager and disposes it when
 * the query returns.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Data.Repositories
{
    public class ActionToUseStateMapRepository
    {
        private readonly IDatabaseManager databaseManager;

        public ActionToUseStateMapRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        /// <summary>
        /// Returns an empty sequence when no row has this action id. There is no Distinct, so
        /// duplicate mapping rows yield the same id more than once.
        /// </summary>
        public IEnumerable<int> GetAllowedUseStatesFor(int actionId)
        {
            using (var connection = databaseManager.ConnectionFor<ActionToUseStateMapTable>())
            {
                // Only the UseStateId column is selected, so the other properties of each mapped
                // row keep their default values. The Select then projects out just the ids.
                return connection.Query<ActionToUseStateMapTable>(@"select UseStateId
                                   from ActionToUseStateMap
                                   where ActionId = ?", actionId).Select(aus => aus.UseStateId);
            }
        }
    }
}
