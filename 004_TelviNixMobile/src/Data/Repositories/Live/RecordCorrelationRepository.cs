/*
 * Reads correlation records from the live database by id, correlation id or type, counts them per
 * type, and searches one type's records by correlation id with a 200-row cap. ConvertToModel casts
 * the stored type id to RecordCorrelationType.
 */
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live;

public class RecordCorrelationRepository: BaseRepository<RecordCorrelationTable, RecordCorrelation>
{
    public RecordCorrelationRepository(IDatabaseManager databaseManager) : base(DatabaseType.Live, databaseManager)
    {
    }
    public RecordCorrelation? Get(int id)
    {
        return GetSingleItemAsModel(r => r.Id == id);
    }

    public RecordCorrelation? GetByCorrelationId(string correlationId)
    {
        return GetSingleItemAsModel(r => r.CorrelationId == correlationId);
    }

    /// <summary>
    /// The type binds to the first placeholder. When input is present, the fuzzy expression and a
    /// backslash escape follow, in placeholder order. With no input, the first 200 rows of the type
    /// are returned, unordered.
    /// </summary>
    public IEnumerable<RecordCorrelation> Search(RecordCorrelationType recordCorrelationType, string input)
    {

        var query = @"select *
                          from RecordCorrelations rc
                          where rc.RecordCorrelationTypeId = ?";

        var args = new List<object>() { recordCorrelationType };

        if (input.HasValue())
        {
            var searchString = new SearchString(input);
            var examples = searchString.ToFuzzyMatchExpression(true);

            args.AddRange([examples, @"\"]);
            query += " and Upper(rc.CorrelationId) like ? escape ?";

            (query, args) = AddOrdering(query, args, input, "rc.CorrelationId");
        }

        query += " limit 200";

        var products = QueryItemsAsModels(query, args.ToArray());

        return products;
    }

    /// <summary>
    /// The enum is cast to int so that it binds to the integer type column.
    /// </summary>
    public int Count(RecordCorrelationType recordCorrelationType)
    {
        return ExecuteScalar<int>("select count(1) from RecordCorrelations where RecordCorrelationTypeId = ?", (int)recordCorrelationType);
    }

    protected override RecordCorrelation ConvertToModel(RecordCorrelationTable table)
    {
        return new RecordCorrelation
        {
            Id = table.Id,
            CorrelationId = table.CorrelationId,
            RecordCorrelationType = (RecordCorrelationType)table.RecordCorrelationTypeId
        };
    }

    public IEnumerable<RecordCorrelation> GetAllByType(RecordCorrelationType recordCorrelationType)
    {
        // Converted to int before the lambda, so the expression compares the int column with a
        // plain int value.
        var typeId = recordCorrelationType.ToInt();
        return GetListAsModels(rc => rc.RecordCorrelationTypeId == typeId);
    }
}
