/*
 * Reads asset family collections from the live database, either one by id, as a count, or through
 * a capped fuzzy name search. The search builds its SQL text and a positional argument list
 * together, so each ? placeholder lines up with the argument added at the same step.
 */
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using ServiceStack;

namespace TelviNix.Mobile.Data.Repositories.Live
{
    public class AssetFamilyCollectionRepository : BaseRepository<AssetFamilyCollectionTable, AssetFamilyCollection>
    {
        public AssetFamilyCollectionRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Live, databaseManager)
        {
        }

        public AssetFamilyCollection Get(int id)
        {
            return GetSingleItemAsModel(afc => afc.Id == id);
        }

        /// <summary>
        /// With empty input no filter, id limit or ordering is applied, so the result is the first
        /// 200 rows in the order the table returns them. limitToIds only takes effect when input
        /// has a value.
        /// </summary>
        public IEnumerable<AssetFamilyCollection> SearchAssetFamilyCollections(string input, IEnumerable<int> limitToIds = null)
        {
            string query = "select * from AssetFamilyCollections afc";

            var queryArgs = new List<object>();

            if (input.HasValue())
            {
                string fuzzyMatchExpression = new SearchString(input).ToFuzzyMatchExpression(true);
                queryArgs.Add(fuzzyMatchExpression);
                // A single backslash, bound to the second placeholder as the LIKE escape
                // character, so the fuzzy expression can escape wildcard characters.
                queryArgs.Add("\\");

                // The name is upper-cased before matching; the two placeholders take the fuzzy
                // expression and the escape character, in that order.
                query += $" where Upper(afc.Name) like ? escape ?";
                if (limitToIds.HasItems())
                {
                    // The ids are written straight into the SQL text as a comma-separated list
                    // rather than bound as arguments.
                    string csvOfIds = limitToIds.ToCsv().Trim();
                    query += $" and afc.Id in ({csvOfIds})";
                }

                (query, queryArgs) = AddOrdering(query, queryArgs, input, "afc.Name");
            }

            // Applied in every case, so at most 200 collections are returned.
            query += " limit 200";

            return QueryItemsAsModels(query, queryArgs.ToArray());
        }

        /// <summary>
        /// Counts every row, ignoring any search filter.
        /// </summary>
        public int CountAssetFamilyCollections()
        {
            return ExecuteScalar<int>("select count(1) from AssetFamilyCollections");
        }

        protected override AssetFamilyCollection ConvertToModel(AssetFamilyCollectionTable table)
        {
            return new AssetFamilyCollection
            {
                Id = table.Id,
                Name = table.Name
            };
        }
    }
}
