/*
 * Loads the analyte entries of a post-fill analyte type rule from the reference database. Each
 * entry carries its range, valid values, unit, and the instruments fetched through
 * AnalyticInstrumentRepository. ConvertToModel calls that repository once for every returned row,
 * so a rule with many analytes makes one instrument call per analyte.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public class PostFillAnalyteTypeRuleAnalytesRepository : BaseRepository<PostFillAnalyteTypeRuleAnalytesTable, PostFillAnalyteTypeRuleAnalytes>
{
    /// <summary>
    /// Injected so that each mapped row can be given its instruments.
    /// </summary>
    readonly AnalyticInstrumentRepository instrumentRepository;

    public PostFillAnalyteTypeRuleAnalytesRepository(IDatabaseManager databaseManager, AnalyticInstrumentRepository instrumentRepository) : base(DatabaseType.Reference, databaseManager)
    {
        this.instrumentRepository = instrumentRepository;
    }

    public IEnumerable<PostFillAnalyteTypeRuleAnalytes> GetForRuleId(int analyteTypeRuleId)
    {
        var sql = @"Select Id
                                  ,AnalyteId
                                  ,RuleId
                                  ,IsRequired
                                  ,LowerRange
                                  ,UpperRange
                                  ,ValidValueList
                                  ,UnitOfMeasure
                                From PostFillAnalyteTypeRuleAnalytes
                                Where RuleId = ? ";
        // The rule id fills the single ? placeholder.
        return QueryItemsAsModels(sql, analyteTypeRuleId);
    }

    protected override PostFillAnalyteTypeRuleAnalytes ConvertToModel(PostFillAnalyteTypeRuleAnalytesTable table)
    {
        // Instruments are looked up by this row's own Id, not by its AnalyteId or RuleId.
        return new PostFillAnalyteTypeRuleAnalytes
        {
            Id = table.Id,
            AnalyteId = table.AnalyteId,
            RuleId = table.RuleId,
            IsRequired = table.IsRequired,
            LowerRange = table.LowerRange,
            UpperRange = table.UpperRange,
            ValidValueList = table.ValidValueList,
            UnitOfMeasure = table.UnitOfMeasure,
            Instruments = instrumentRepository.GetForRuleAnalyte(table.Id)
        };
    }
}
