/*
 * Fetches custom info values for a single item and info type from local storage. One parameterised
 * query filters on both ids together, and the result is materialised before the connection is
 * disposed.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories
{
    public class CustomInfoRepository
    {
        private readonly IDatabaseManager databaseManager;

        /// <summary>
        /// The placeholders bind in order: the first ? takes the ItemId and the second takes the
        /// TypeId.
        /// </summary>
        private const string Query = @"select
                                        Id,
                                        ItemId,
                                        TypeId,
                                        Value,
                                        BooleanValue
                                    from CustomInfo
                                    where ItemId = ?
                                    and TypeId = ?";

        public CustomInfoRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        /// <summary>
        /// Returns every matching row as a list, so duplicates come back too. No match gives an
        /// empty list, not null.
        /// </summary>
        public IEnumerable<CustomInfo> GetByItemIdAndTypeId(int itemId, int typeId)
        {
            using (var db = databaseManager.ConnectionFor<CustomInfoTable>())
            {
                return db.Query<CustomInfo>(Query, itemId, typeId).ToList();
            }
        }
    }
}
