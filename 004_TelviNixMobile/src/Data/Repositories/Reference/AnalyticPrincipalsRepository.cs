/*
 * Looks up analytic principles in the reference database, mapping only Id and Name into each
 * model.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class AnalyticPrincipalsRepository : BaseRepository<AnalyticPrinciplesTable, AnalyticPrinciple>
    {
        public AnalyticPrincipalsRepository(IDatabaseManager databaseManager) : base(DatabaseType.Reference, databaseManager)
        {
        }

        protected override AnalyticPrinciple ConvertToModel(AnalyticPrinciplesTable principle)
        {
            return new AnalyticPrinciple
            {
                Id = principle.Id,
                Name = principle.Name
            };
        }

        /// <summary>
        /// Joins the AnalyticInstrumentPrincipleOptions link table, so an instrument with no links
        /// yields an empty list. The alias ai here names the principles table.
        /// </summary>
        public List<AnalyticPrinciple> GetForInstrument(int instrumentId)
        {
            return QueryItemsAsModels(
                @"select ai.Id,
       ai.Name
from AnalyticPrinciples ai
join AnalyticInstrumentPrincipleOptions aipo
on ai.Id = aipo.AnalyticPrincipleId
where aipo.AnalyticInstrumentId = ? ", instrumentId).ToList();
        }
    }
}
