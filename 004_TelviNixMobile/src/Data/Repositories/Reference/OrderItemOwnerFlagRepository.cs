/*
 * Serves order item owner flags from the reference database: a single lookup by id, the default
 * flag, a row count, and a text search capped at 200 rows. Every result row is mapped back to a
 * model through ConvertToModel.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public class OrderItemOwnerFlagRepository : BaseRepository<OrderItemOwnerFlagTable, OrderItemOwnerFlag>, IOrderItemOwnerFlagRepository
{
    public OrderItemOwnerFlagRepository(IDatabaseManager databaseManager) : base(DatabaseType.Reference, databaseManager)
    {
    }

    public OrderItemOwnerFlag Get(int id) => GetSingleItemAsModel(o => o.Id == id);

    protected override OrderItemOwnerFlag ConvertToModel(OrderItemOwnerFlagTable table)
    {
        return new OrderItemOwnerFlag
        {
            Id = table.Id,
            AccountingCode = table.AccountingCode,
            DisplayCode = table.DisplayCode,
            Description = table.Description,
            PrintDescription = table.PrintDescription,
            IsDefault = table.IsDefault
        };
    }

    public int CountOwnerFlags()
    {
        return ExecuteScalar<int>("select count(1) from OrderItemOwnerFlags");
    }

    public IEnumerable<OrderItemOwnerFlag> SearchOwnerFlags(string input)
    {
        var query = @"select
                            o.Id,
                            o.AccountingCode,
                            o.DisplayCode,
                            o.Description,
                            o.IsDefault
                        from OrderItemOwnerFlags o";

        var args = new List<object>();

        // With empty input no where clause or ordering is added, so the search returns the first
        // 200 rows in whatever order the database gives.
        if (input.HasValue())
        {
            var fuzzyExpression = new SearchString(input).ToFuzzyMatchExpression();

            // These bind to the ? placeholders in order: the pattern and a backslash escape for
            // AccountingCode, then the same pair for Description.
            args.AddRange([fuzzyExpression, @"\", fuzzyExpression, @"\"]);

            query += @" where Upper(o.AccountingCode) like ? escape ?
                            or Upper(o.Description) like ? escape ?";

            (query, args) = AddOrdering(query, args, input, "o.AccountingCode");
        }

        // The 200-row cap applies whether or not a filter was added.
        query += " limit 200";

        return QueryItemsAsModels(query, args.ToArray());
    }

    public OrderItemOwnerFlag GetDefaultOwnerFlag() => GetSingleItemAsModel(oiof => oiof.IsDefault);
}
