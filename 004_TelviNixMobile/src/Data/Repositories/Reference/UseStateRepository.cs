/*
 * Reads use states from the reference database, one by id or all of them keyed by id.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class UseStateRepository : BaseRepository<UseStateTable, UseState>, IUseStateRepository
    {
        public UseStateRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Reference, databaseManager)
        {
        }

        public UseState Get(int id)
        {
            return GetSingleItemAsModel(us => us.Id == id);
        }

        /// <summary>
        /// The model's Name comes from the ClientGivenName column.
        /// </summary>
        protected override UseState ConvertToModel(UseStateTable table)
        {
            return new UseState
            {
                Id = table.Id,
                Name = table.ClientGivenName,
                IsEmpty = table.IsEmpty
            };
        }

        /// <summary>
        /// Loads every use state and keys them by Id. Duplicate ids would make ToDictionary throw.
        /// </summary>
        public IDictionary<int, UseState> GetMap()
        {
            return GetAll().ToDictionary(us => us.Id, us => us);
        }
    }
}
