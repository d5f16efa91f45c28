/*
 * Loads analytic instruments from the reference database together with their principle options.
 * Converting each instrument runs a separate query on the principals repository. A list of N
 * instruments therefore costs N+1 queries, run while the result is being converted.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class AnalyticInstrumentRepository : BaseRepository<AnalyticInstrumentsTable, AnalyticInstrument>
    {
        private readonly AnalyticPrincipalsRepository principlesRepository;

        public AnalyticInstrumentRepository(IDatabaseManager databaseManager, AnalyticPrincipalsRepository principlesRepository) : base(DatabaseType.Reference, databaseManager)
        {
            this.principlesRepository = principlesRepository;
        }

        protected override AnalyticInstrument ConvertToModel(AnalyticInstrumentsTable instrument)
        {
            return new AnalyticInstrument
            {
                Id = instrument.Id,
                Name = instrument.Name,
                PrincipleOptions = principlesRepository.GetForInstrument(instrument.Id)
            };
        }

        /// <summary>
        /// Joins through the PostFillAnalyteTypeRuleAnalyteInstruments link table; an instrument
        /// linked twice appears twice. ToList forces each conversion, and with it each principles
        /// lookup, before returning.
        /// </summary>
        public List<AnalyticInstrument> GetForRuleAnalyte(int ruleAnalyteId)
        {
            return QueryItemsAsModels(
                @"select ai.Id,
       ai.Name
from AnalyticInstruments ai
join PostFillAnalyteTypeRuleAnalyteInstruments pfatrai
on ai.Id = pfatrai.AnalyticInstrumentId
where pfatrai.PostFillAnalyteTypeRuleAnalyteId = ?", ruleAnalyteId).ToList();
        }
    }
}
