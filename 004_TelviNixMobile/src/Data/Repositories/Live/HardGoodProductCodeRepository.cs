/*
 * Searches and loads hard-good product codes from the Live database, with every query capped at
 * 200 rows. A text search ranks matches on the name first, then on alternate tags, then on the
 * description. Within each tier, results are ordered by how closely the name matches the raw
 * input. An empty search, or a lookup by a list of ids, uses the plain select over the shared
 * column list instead.
 */
using ServiceStack;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live;
public class HardGoodProductCodeRepository : BaseRepository<HardGoodProductCodeTable, HardGoodProductCode>, IHardGoodProductCodeRepository
{
    /// <summary>
    /// Column list shared by baseQuery. It covers every column that ConvertToModel reads.
    /// </summary>
    private const string fields = @"hg.Id,
                            hg.Name,
                            hg.Description,
                            hg.IsLotNumberRequired,
                            hg.IsLotNumberRequiredDuringPick,
                            hg.IsLotNumberRequiredDuringLoad,
                            hg.IsLotNumberRequiredDuringUnload,
                            hg.IsLotNumberRequiredDuringMaintenanceWorkOrder";

    private string baseQuery = $"select {fields} from HardGoodProductCodes hg";

    public HardGoodProductCodeRepository(IDatabaseManager databaseManager) : base(DatabaseType.Live, databaseManager)
    {
    }

    public virtual HardGoodProductCode? Get(int id) => GetSingleItemAsModel(pc => pc.Id == id);

    /// <summary>
    /// Counts all rows, with no filter.
    /// </summary>
    public int CountHardGoodProductCodes() => ExecuteScalar<int>("select count(1) from HardGoodProductCodes");

    public IEnumerable<HardGoodProductCode> SearchHardGoodProductCodes(string? input)
    {
        // With no input, the query stays the plain select with no parameters and no ordering. It
        // only gets the 200-row limit below.
        var query = baseQuery;
        List<object> queryParams = [];

        if (input.HasValue())
        {
            var searchStringCte = new SearchString(input!);
            var productCodeMatchExpression = searchStringCte.ToFuzzyMatchExpression(forceUpperCase: true);
            // Parameters bind in the order the ? marks appear. First come six fuzzy-pattern/escape
            // pairs for the three tiers. Then come the exact input, the input as a prefix pattern
            // and the input as a contains pattern, which drive the name ranking. A backslash is
            // the LIKE escape character each time.
            queryParams.AddRange([
                productCodeMatchExpression, @"\",
                productCodeMatchExpression, @"\",
                productCodeMatchExpression, @"\",
                productCodeMatchExpression, @"\",
                productCodeMatchExpression, @"\",
                productCodeMatchExpression, @"\",
                input!, @"\",
                input + "%", @"\",
                "%" + input + "%", @"\"
            ]);

            // Each tier leaves out rows already caught by a higher tier, so a code appears only
            // once. A code matching by name gets priority 0, one matching by tag but not by name
            // gets 1, and one matching only by description gets 2. Within a tier, a name equal to
            // the input sorts first, then one starting with it, then one containing it, then the
            // rest, with Name breaking ties.
            query = @"SELECT * FROM (
                    SELECT hg.Id,
                            hg.Name,
                            hg.Description,
                            hg.IsLotNumberRequired,
                            hg.IsLotNumberRequiredDuringPick,
                            hg.IsLotNumberRequiredDuringLoad,
                            hg.IsLotNumberRequiredDuringUnload,
                            hg.IsLotNumberRequiredDuringMaintenanceWorkOrder, 0 AS SearchPriority
                    FROM HardGoodProductCodes hg
                    WHERE Upper(hg.Name) like ? escape ?

                    UNION ALL

                    SELECT hg.Id,
                            hg.Name,
                            hg.Description,
                            hg.IsLotNumberRequired,
                            hg.IsLotNumberRequiredDuringPick,
                            hg.IsLotNumberRequiredDuringLoad,
                            hg.IsLotNumberRequiredDuringUnload,
                            hg.IsLotNumberRequiredDuringMaintenanceWorkOrder, 1 AS SearchPriority
                    FROM HardGoodProductCodes hg
                    WHERE EXISTS (SELECT 1 FROM HardGoodProductCodeAlternateTags hgat WHERE hg.Id = hgat.HardGoodProductCodeId AND Upper(hgat.AlternateTag) like ? escape ?)
                      AND NOT (Upper(hg.Name) like ? escape ?)

                    UNION ALL

                    SELECT hg.Id,
                            hg.Name,
                            hg.Description,
                            hg.IsLotNumberRequired,
                            hg.IsLotNumberRequiredDuringPick,
                            hg.IsLotNumberRequiredDuringLoad,
                            hg.IsLotNumberRequiredDuringUnload,
                            hg.IsLotNumberRequiredDuringMaintenanceWorkOrder, 2 AS SearchPriority
                    FROM HardGoodProductCodes hg
                    WHERE Upper(hg.Description) like ? escape ?
                      AND NOT (Upper(hg.Name) like ? escape ?)
                      AND NOT EXISTS (SELECT 1 FROM HardGoodProductCodeAlternateTags hgat WHERE hg.Id = hgat.HardGoodProductCodeId AND Upper(hgat.AlternateTag) like ? escape ?)
                ) ORDER BY SearchPriority,
                    case
                        when Upper(Name) like ? escape ? then 0
                        when Upper(Name) like ? escape ? then 1
                        when Upper(Name) like ? escape ? then 2
                        else 3
                    end,
                    Name";
        }

        // The limit is appended after ORDER BY, so it keeps the 200 best-ranked rows.
        query += " limit 200";
        return QueryItemsAsModels(query, queryParams.ToArray());
    }

    public IEnumerable<HardGoodProductCode> Search(IEnumerable<int> ids)
    {
        // An empty id list returns an empty list without querying.
        if(ids.None())
        {
            return new List<HardGoodProductCode>();
        }

        var query = baseQuery;
        List<object> queryParams = new();
        var idsCollection = ids.ToCsv().Trim();
        // The ids are written into the SQL as a comma-separated list, so queryParams stays empty.
        query += $" where hg.Id in ({idsCollection})";

        query += " limit 200";
        return QueryItemsAsModels(query, queryParams.ToArray());
    }

    /// <summary>
    /// The IsLotNumberRequired column feeds IsLotNumberRequiredDuringDelivery. The other flags map
    /// by matching names.
    /// </summary>
    protected override HardGoodProductCode ConvertToModel(HardGoodProductCodeTable table) => new HardGoodProductCode
    {
        Id = table.Id,
        Name = table.Name,
        Description = table.Description,
        IsLotNumberRequiredDuringDelivery = table.IsLotNumberRequired,
        IsLotNumberRequiredDuringLoad = table.IsLotNumberRequiredDuringLoad,
        IsLotNumberRequiredDuringUnload = table.IsLotNumberRequiredDuringUnload,
        IsLotNumberRequiredDuringPick = table.IsLotNumberRequiredDuringPick,
        IsLotNumberRequiredDuringMaintenanceWorkOrder = table.IsLotNumberRequiredDuringMaintenanceWorkOrder
    };

    /// <summary>
    /// Runs the same query as Search without a parameter array. Empty ids give an empty list;
    /// otherwise it returns up to 200 codes whose Id is listed, in no set order.
    /// </summary>
    public IEnumerable<HardGoodProductCode> GetMany(IEnumerable<int> ids)
    {
        if (ids.None())
        {
            return new List<HardGoodProductCode>();
        }
        var query = baseQuery;
        var idsCollection = ids.ToCsv().Trim();
        query += $" where hg.Id in ({idsCollection})";

        query += " limit 200";
        return QueryItemsAsModels(query);
    }
}
