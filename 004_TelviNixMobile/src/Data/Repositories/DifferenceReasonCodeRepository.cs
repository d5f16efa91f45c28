/*
 * Lists difference reason codes of one type from local storage, mapping each row's numeric TypeId
 * back to the DifferenceReasonCodeType enum.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories
{
    public class DifferenceReasonCodeRepository
    {
        private readonly IDatabaseManager databaseManager;

        public DifferenceReasonCodeRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        public List<DifferenceReasonCode> GetAllForType(DifferenceReasonCodeType type)
        {
            using (var db = this.databaseManager.ConnectionFor<DifferenceReasonCodeTable>())
            {
                // The enum is compared through its int value in the table query. Rows are listed
                // before CreateReasonCode runs, so the mapping happens in memory.
                return db.Table<DifferenceReasonCodeTable>().Where(rc => rc.TypeId == (int) type).ToList().Select(CreateReasonCode).ToList();
            }
        }

        /// <summary>
        /// This casts TypeId straight back to the enum, so the value GetAllForType used as a filter
        /// is the value that comes back.
        /// </summary>
        private DifferenceReasonCode CreateReasonCode(DifferenceReasonCodeTable rc)
        {
            return new DifferenceReasonCode
            {
                Id = rc.Id,
                Code = rc.Code,
                Description = rc.Description,
                Type = (DifferenceReasonCodeType) rc.TypeId
            };
        }
    }
}
