/*
 * Reads post-fill analyte types from the reference database, either one by id or every type whose
 * Status is 1, and maps the rows with ConvertToModel. Both queries are internal to the assembly.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public class PostFillAnalyteTypesRepository : BaseRepository<PostFillAnalyteTypesTable, PostFillAnalyteType>
{
    public PostFillAnalyteTypesRepository(IDatabaseManager databaseManager) : base(DatabaseType.Reference, databaseManager)
    {
    }

    /// <summary>
    /// The analyte id is compared with the type table's own Id column, so callers pass the type's
    /// primary key. QuerySingleItemAsModel determines what an unmatched id returns.
    /// </summary>
    internal PostFillAnalyteType GetForAnalyteId(int analyteId)
    {
        var sql = @"Select Id
                                ,Name
                                ,EntryMethod
                                ,ValueList
                                ,Status
                            From PostFillAnalyteTypes
                            Where Id = ?";
        return QuerySingleItemAsModel(sql, analyteId);
    }

    protected override PostFillAnalyteType ConvertToModel(PostFillAnalyteTypesTable table)
    {
        return new PostFillAnalyteType
        {
            Id = table.Id,
            Name = table.Name,
            EntryMethod = table.EntryMethod,
            Status = table.Status,
            ValueList = table.ValueList
        };
    }

    /// <summary>
    /// Only rows with Status 1 are returned; rows with any other status are left out.
    /// </summary>
    internal IEnumerable<PostFillAnalyteType> GetAllActivePostFillAnalyteTypes()
    {
        var sql = @"Select Id
                                ,Name
                                ,EntryMethod
                                ,ValueList
                                ,Status
                            From PostFillAnalyteTypes
                            Where Status = 1";

        return QueryItemsAsModels(sql);
    }
}
