/*
 * Counts and searches delivery service reason codes, and loads one by id. Searching builds a LIKE
 * filter on code and description from the input. The ordering is then handed to
 * BaseRepository.AddOrdering, and the result is capped at 200 rows.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using System.Collections.Generic;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class DeliveryServiceReasonCodeRepository : BaseRepository<DeliveryServiceReasonCodeTable, DeliveryServiceReasonCode>
    {
        public DeliveryServiceReasonCodeRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Reference, databaseManager)
        {
        }

		protected override DeliveryServiceReasonCode ConvertToModel(DeliveryServiceReasonCodeTable table)
        {
            return new DeliveryServiceReasonCode
            {
                Id = table.Id,
                Code = table.Code,
                Description = table.Description
            };
        }

        public int CountReasonCodes()
        {
            // Counts every reason code row; no filter is applied.
            return ExecuteScalar<int>("select count(1) from DeliveryServiceReasonCodes");
        }
       
        public IEnumerable<DeliveryServiceReasonCode> SearchReasonCodes(string input)
        {
            var query = @"select
                            rc.Id,
                            rc.Code,
                            rc.Description
                        from DeliveryServiceReasonCodes rc";

            var queryArgs = new List<object>();

            // With no input, no where clause and no ordering are added, so the first 200 rows come
            // back in whatever order the database returns them.
            if (input.HasValue())
            {
                var searchField = new SearchString(input).ToFuzzyMatchExpression(true);

                // The four arguments fill the four placeholders in order: pattern, escape
                // character, pattern, escape character. The backslash is the escape character for
                // both LIKE tests.
                queryArgs.AddRange(new[] { searchField, @"\", searchField, @"\" });
                // Code and description are upper-cased before the comparison, and a match on
                // either one is enough.
                query += @" where Upper(rc.Code) like ? escape ?
                            or Upper(rc.Description) like ? escape ?";
                (query, queryArgs) = BaseRepository.AddOrdering(query, queryArgs, input, "rc.Code", null);
            }

            // The limit is added after the ordering clause, because SQL requires LIMIT to follow
            // ORDER BY. It applies whether or not input was given.
            query += " limit 200";

            return QueryItemsAsModels(query, queryArgs.ToArray());
        }

        public DeliveryServiceReasonCode GetById(int id)
        {
            return GetSingleItemAsModel(rc => rc.Id == id);
        }
    }
}
