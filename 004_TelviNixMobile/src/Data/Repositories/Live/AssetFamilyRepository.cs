/*
 * Reads asset families from the live database: by id, name or description, by the classification
 * that fits a product code, through a capped fuzzy search, by a list of ids, or as a count. The
 * product-code and search queries name their columns explicitly, while the id-list query selects
 * every column. All results are mapped to AssetFamily models through ConvertToModel.
 */
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using ServiceStack;

namespace TelviNix.Mobile.Data.Repositories.Live
{
    public class AssetFamilyRepository : BaseRepository<AssetFamilyTable, AssetFamily>, IAssetFamilyRepository
    {
        public AssetFamilyRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Live, databaseManager)
        {
        }

        public AssetFamily Get(int id)
        {
            return GetSingleItemAsModel(af => af.Id == id);
        }

        /// <summary>
        /// Exact, case-sensitive equality on Name; the base single-item lookup decides the result.
        /// </summary>
        public AssetFamily GetByName(string assetFamilyName)
        {
            return GetSingleItemAsModel(af => af.Name == assetFamilyName);
        }

        /// <summary>
        /// Exact match on Description, the same way as GetByName.
        /// </summary>
        public AssetFamily GetByDescription(string assetFamilyDescription)
        {
            return GetSingleItemAsModel(af => af.Description == assetFamilyDescription);
        }

        /// <summary>
        /// Finds the families whose classification rows fit the product code at any level of its
        /// hierarchy.
        /// </summary>
        public IEnumerable<AssetFamily> GetByProductCode(ProductCode productCode)
        {
            // A null product code yields an empty array instead of a query.
            if (productCode == null)
            {
                return Array.Empty<AssetFamily>();
            }

            // The four arguments bind to the placeholders in order: product code id, asset type
            // id, asset group id, category id. A zero in a classification column stands for an
            // unset level, and the next level down is then checked. For a code with Id 12, type 5,
            // group 3 and category 1: a row (12,…) matches; a row (0,5,…) matches; a row (0,0,3,…)
            // matches; a row (0,0,0,1) matches; a row (0,7,…) does not. The conditions are joined
            // with OR, so matches at different levels are all returned together, and because this
            // is an inner join without DISTINCT, a family appears once for each matching
            // classification row.
            return QueryItemsAsModels(@"select
                                        af.Id,
                                        af.Name,
                                        af.IsLiquid,
                                        af.InitializationCode,
                                        af.EmptyProductCodeTemplateOverride,
                                        af.Description,
                                        af.EmptyBundleProductCodeTemplateOverride,
                                        af.IsFullyTracked
                                    from AssetFamilies af
                                    inner join AssetFamilyClassifications afc on afc.AssetFamilyId = af.Id
                                    where afc.ProductCodeId = ?
                                    or (
                                            afc.ProductCodeId = 0
                                            and (
                                                    afc.AssetTypeId = ?
                                                    or (
                                                            afc.AssetTypeId = 0
                                                            and (
                                                                    afc.AssetGroupId = ?
                                                                    or (
                                                                            afc.AssetGroupId = 0
                                                                            and afc.AssetCatId = ?
                                                                    )
                                                                )
                                                       )
                                                )
                                       )",
                productCode.Id,
                productCode.AssetTypeId,
                productCode.AssetGroupId,
                productCode.AssetCategoryId);
        }

        /// <summary>
        /// Works like SearchAssetFamilyCollections, but it also matches on Description. With empty
        /// input it returns the first 200 families, and the id limit is then ignored.
        /// </summary>
        public IEnumerable<AssetFamily> SearchAssetFamilies(string input, IEnumerable<int> limitToIds = null)
        {
            string query = @"select
                              af.Id,
                              af.Name,
                              af.IsLiquid,
                              af.InitializationCode,
                              af.EmptyProductCodeTemplateOverride,
                              af.Description,
                              af.EmptyBundleProductCodeTemplateOverride,
                              af.IsFullyTracked
                          from AssetFamilies af";

            var queryArgs = new List<object>();

            if (input.HasValue())
            {
                // The fuzzy expression fills the first placeholder, and the backslash escape
                // character fills the second.
                string fuzzyMatchExpression = new SearchString(input).ToFuzzyMatchExpression(true);
                queryArgs.Add(fuzzyMatchExpression);
                queryArgs.Add("\\");

                // Name and Description are joined with a space and upper-cased, so one pattern can
                // match text in either field or across the two.
                query += $" where Upper(af.Name || ' ' || af.Description) like ? escape ?";
                if (limitToIds.HasItems())
                {
                    string csvOfIds = limitToIds.ToCsv().Trim();
                    // The ids are inlined as a comma-separated list within the SQL text.
                    query += $" and af.Id in ({csvOfIds})";
                }

                (query, queryArgs) = AddOrdering(query, queryArgs, input, "af.Name");
            }

            // Caps the result at 200 families whether or not a filter was added.
            query += " limit 200";

            return QueryItemsAsModels(query, queryArgs.ToArray());
        }

        /// <summary>
        /// Returns the families whose ids appear in the list; ids with no matching row are simply
        /// absent.
        /// </summary>
        public IEnumerable<AssetFamily> GetMany(IEnumerable<int> ids)
        {
            // An empty id list returns an empty sequence, so no query runs with an empty IN
            // clause.
            if (ids.None())
            {
                return Enumerable.Empty<AssetFamily>();
            }

            // The ids are concatenated into the SQL as a comma-separated list, and no arguments
            // are bound.
            string csvOfIds = ids.ToCsv().Trim();
            string sql = @"select *
                        from AssetFamilies af
                        where af.Id in (" + csvOfIds + @")";

            return QueryItemsAsModels(sql);
        }

        /// <summary>
        /// Counts all families, not only those matching a search.
        /// </summary>
        public int CountAssetFamilies()
        {
            return ExecuteScalar<int>("select count(1) from AssetFamilies");
        }

        /// <summary>
        /// Also copies AssetFamilyCollectionId, which is filled only when the query that produced
        /// the row selected that column.
        /// </summary>
        protected override AssetFamily ConvertToModel(AssetFamilyTable table)
        {
            return new AssetFamily
            {
                Id = table.Id,
                Name = table.Name,
                Description = table.Description,
                IsFullyTracked = table.IsFullyTracked,
                IsLiquid = table.IsLiquid,
                EmptyProductCodeTemplateOverride = table.EmptyProductCodeTemplateOverride,
                EmptyBundleProductCodeTemplateOverride = table.EmptyBundleProductCodeTemplateOverride,
                InitializationCode = table.InitializationCode,
                AssetFamilyCollectionId = table.AssetFamilyCollectionId
            };
        }
    }
}
