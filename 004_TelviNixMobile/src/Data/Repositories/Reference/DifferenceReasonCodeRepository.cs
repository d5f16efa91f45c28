/*
 * Reads difference reason codes of one type from the reference database. The enum is stored as an
 * integer, so it is cast to int for the filter and back to the enum when rows become models.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using System.Collections.Generic;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class DifferenceReasonCodeRepository : BaseRepository<DifferenceReasonCodeTable, DifferenceReasonCode>
    {
        public DifferenceReasonCodeRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Reference, databaseManager)
        {
        }

        public IEnumerable<DifferenceReasonCode> GetAllForType(DifferenceReasonCodeType type)
        {
            // The enum's numeric value is compared with the stored TypeId.
            return GetListAsModels(drc => drc.TypeId == (int)type);
        }

        protected override DifferenceReasonCode ConvertToModel(DifferenceReasonCodeTable table)
        {
            return new DifferenceReasonCode
            {
                Id = table.Id,
                Code = table.Code,
                Description = table.Description,
                Type = (DifferenceReasonCodeType)table.TypeId
            };
        }
    }
}
