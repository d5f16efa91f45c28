/*
 * Reads service product codes from the live database by id, name, id list or free-text search,
 * using a shared five-column select, and copies each row field by field into a ServiceProductCode
 * model.
 */
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using ServiceStack;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Data.Repositories.Live;

public class ServiceProductCodeRepository : BaseRepository<ServiceProductCodeTable, ServiceProductCode>, IServiceProductCodeRepository
{
    /// <summary>
    /// Shared select with no where clause; callers append their own conditions and the row cap.
    /// </summary>
    private const string baseQuery = @"select
                            spc.Id,
                            spc.Name,
                            spc.Description,
                            spc.SubActionId,
                            spc.IsHardGoodsRequired
                        from ServiceProductCodes spc";

    public ServiceProductCodeRepository(IDatabaseManager databaseManager) : base(DatabaseType.Live, databaseManager)
    {
    }

    public ServiceProductCode? Get(int id)
    {
        return GetSingleItemAsModel(spc => spc.Id == id);
    }

    protected override ServiceProductCode ConvertToModel(ServiceProductCodeTable table)
    {
        return new ServiceProductCode
        {
            Id = table.Id,
            Name = table.Name,
            Description = table.Description,
            SubActionId = table.SubActionId,
            IsHardGoodsRequired = table.IsHardGoodsRequired
        };
    }

    /// <summary>
    /// With input, the fuzzy expression binds to both the name and description conditions, each
    /// with a backslash escape, so args holds four values in placeholder order and a row matches if
    /// either column matches. Without input, the first 200 rows are returned unfiltered and
    /// unordered.
    /// </summary>
    public IEnumerable<ServiceProductCode> SearchServiceProductCodes(string? input)
    {
        var query = baseQuery;
        var args = new List<object>();

        if (input.HasValue())
        {
            var searchString = new SearchString(input);
            var examples = searchString.ToFuzzyMatchExpression(true);

            args.AddRange(new[] { examples, @"\", examples, @"\" });
            query += @" where Upper(spc.Name) like ? escape ?
                            or Upper(spc.Description) like ? escape ?";

            (query, args) = AddOrdering(query, args, input, "spc.Name");
        }

        query += " limit 200";

        var products = QueryItemsAsModels(query, args.ToArray());

        return products;
    }

    /// <summary>
    /// Empty ids return an empty list without running a query. Ids are inlined as a comma-separated
    /// list, so for ids 2 and 5 the clause is "spc.Id in (2,5)", and results are capped at 200
    /// rows; args stays empty.
    /// </summary>
    public IEnumerable<ServiceProductCode> Search(IEnumerable<int> ids)
    {
        if (ids.None())
            return new List<ServiceProductCode>();

        var query = baseQuery;
        var args = new List<object>();
        var productCodeIdsCSV = ids.ToCsv().Trim();

        query += @" where spc.Id in (" + productCodeIdsCSV + ")";

        query += " limit 200";

        var productCodes = QueryItemsAsModels(query, args.ToArray());

        return productCodes;
    }

    /// <summary>
    /// Repeats the shared select with a wildcard-free like, matching the whole upper-cased name.
    /// With no order by, if several rows match, the first one returned is taken.
    /// </summary>
    public ServiceProductCode? GetByName(string serviceProductCodeName)
    {
        var query = @"select
                            spc.Id,
                            spc.Name,
                            spc.Description,
                            spc.SubActionId,
                            spc.IsHardGoodsRequired
                        from ServiceProductCodes spc
                        where Upper(spc.Name) like ? escape '\'";

        var name = serviceProductCodeName.ToUpperInvariant().EscapeAsString();
        var productCode = QueryFirstItemAsModel(query, name);

        return productCode;
    }

    public int CountServiceProductCodes()
    {
        return ExecuteScalar<int>("select count(1) from ServiceProductCodes");
    }

    /// <summary>
    /// Builds the same id-list query as Search(ids), but passes no argument array.
    /// </summary>
    public IEnumerable<ServiceProductCode> GetMany(IEnumerable<int> ids)
    {
        if (ids.None())
            return new List<ServiceProductCode>();

        var query = baseQuery;

        var productCodeIdsCSV = ids.ToCsv().Trim();

        query += @" where spc.Id in (" + productCodeIdsCSV + ")";

        query += " limit 200";

        var productCodes = QueryItemsAsModels(query);

        return productCodes;
    }
}
