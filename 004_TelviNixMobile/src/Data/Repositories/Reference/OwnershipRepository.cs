/*
 * Serves ownerships from the reference database: lookup by one id or by a list of ids, a count
 * optionally limited to given ids, and a name search capped at 200 rows. Id lists are joined with
 * ToCsv and written straight into an in clause, while search text is bound as parameters.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using ServiceStack;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public class OwnershipRepository : BaseRepository<OwnershipTable, Models.Ownership>, IOwnershipRepository
{
    public OwnershipRepository(IDatabaseManager databaseManager) : base(DatabaseType.Reference, databaseManager)
    {
    }

    public Models.Ownership Get(int id) => GetSingleItemAsModel(o => o.Id == id);

    protected override Models.Ownership ConvertToModel(OwnershipTable table)
    {
        // The stored type id is cast directly to OwnershipTypes, so an id with no matching member
        // still yields that numeric enum value.
        return new Models.Ownership
        {
            Id = table.Id,
            Name = table.Name,
            IsDefault = table.IsDefault,
            OwnershipTypeId = (OwnershipTypes)table.OwnershipTypeId
        };
    }

    public int CountOwnerships(IEnumerable<int> limitToIds)
    {
        // With null or empty limitToIds the where clause stays null, and an interpolated null adds
        // nothing to the string, so every ownership is counted.
        var ids = limitToIds is not null && limitToIds.Any() ? limitToIds.ToCsv().Trim() : null;
        var whereClause = ids.HasValue() ? $"where Id in ({ids})" : null;
            
        return ExecuteScalar<int>($"select count(1) from Ownerships {whereClause}");
    }


    public IEnumerable<Models.Ownership> SearchOwnerships(string input)
    {
        var query = @"select
                            o.Id,
                            o.Name,
                            o.IsDefault,
                            o.OwnershipTypeId
                        from Ownerships o";

        var args = new List<object>();

        // Empty input skips both filtering and ordering and gives the first 200 rows unordered.
        if (input.HasValue())
        {
            var fuzzyExpression = new SearchString(input).ToFuzzyMatchExpression();

            args.AddRange([fuzzyExpression, @"\"]);

            query += @" where Upper(o.Name) like ? escape ?";

            (query, args) = AddOrdering(query, args, input, "o.Name");
        }

        query += " limit 200";

        return QueryItemsAsModels(query, args.ToArray());
    }

    public IEnumerable<Models.Ownership> GetMany(IEnumerable<int> ids)
    {
        // An empty id list returns early, so the query never runs with an empty in clause.
        if (ids.None())
        {
            return Enumerable.Empty<Models.Ownership>();
        }
        var idList = ids.ToCsv().Trim();
        var query = @$"select
                            o.Id,
                            o.Name,
                            o.IsDefault,
                            o.OwnershipTypeId
                        from Ownerships o
                        where Id in ({idList})";

        return QueryItemsAsModels(query);
    }

}
