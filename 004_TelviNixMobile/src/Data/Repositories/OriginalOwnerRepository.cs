/*
 * Loads every original owner row from the local SQLite database and maps each one to an
 * OriginalOwner carrying only its Id and Name.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories
{
    public class OriginalOwnerRepository
    {
        private readonly IDatabaseManager databaseManager;
        public OriginalOwnerRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        public List<OriginalOwner> GetAll()
        {
            using (var dbConnection = databaseManager.ConnectionFor<OriginalOwnerTable>())
            {
                // Rows are materialized with ToList before mapping; no filter or ORDER BY is
                // applied.
                return dbConnection
                            .Table<OriginalOwnerTable>()
                            .ToList()
                            .Select(o => new OriginalOwner { Id = o.Id, Name = o.Name })
                            .ToList();
            }
        }
    }
}
