/*
 * Looks up asset families in the local database: by id, by how they are classified against a
 * product code, by a fuzzy name search, as the full list, or as a row count. Every read maps
 * AssetFamilies rows to AssetFamily models through CreateAssetFamily, so the model's fields come
 * from a single mapping. Each method opens and disposes its own connection.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories
{
    public class AssetFamilyRepository
    {
        private readonly IDatabaseManager _databaseManager;

        public AssetFamilyRepository(IDatabaseManager databaseManager)
        {
            _databaseManager = databaseManager;
        }

        /// <summary>
        /// Returns null when no family has this id; SingleOrDefault throws if several rows share
        /// it.
        /// </summary>
        public AssetFamily Get(int id)
        {
            using (var connection = _databaseManager.ConnectionFor<AssetFamilyTable>())
            {
                return connection.Table<AssetFamilyTable>().
                    Where(at => at.Id == id).ToList().
                    Select(CreateAssetFamily).
                    SingleOrDefault();
            }
        }

        /// <summary>
        /// Finds the families whose classification rows match a product code, from the most
        /// specific field to the most general. A zero in a classification field acts as a wildcard
        /// that passes the match on to the next, broader field. For example, with product code Id
        /// 12, AssetTypeId 5, AssetGroupId 3 and AssetCategoryId 1, the rows (12,…), (0,5,…),
        /// (0,0,3,…) and (0,0,0,1) all match, but (7,5,…) does not. The join has no distinct, so a
        /// family with several matching classification rows is returned once for each of them.
        /// </summary>
        public List<AssetFamily> GetByProductCode(ProductCode productCode)
        {
            using (var connection = _databaseManager.ConnectionFor<AssetFamilyTable>())
            {
                // The four positional ? markers are filled in the order the values are passed
                // after the SQL: product code id, asset type, asset group, then asset category.
                // Reordering either the values or the clauses would bind the wrong values.
                return
                    connection.Query<AssetFamilyTable>(@"select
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
                        productCode.Id, productCode.AssetTypeId, productCode.AssetGroupId,
                        productCode.AssetCategoryId).
                    Select(CreateAssetFamily).
                    ToList();
            }
        }

        /// <summary>
        /// Returns at most 200 families. When input has a value, only families whose upper-cased
        /// name fits the fuzzy pattern are returned, in the order RepositoryUtilities chooses. When
        /// input is empty, the first 200 rows come back unfiltered and in no set order.
        /// </summary>
        public List<AssetFamily> SearchAssetFamilies(string input)
        {
            var query = @"select
                              af.Id,
                              af.Name,
                              af.IsLiquid,
                              af.InitializationCode,
                              af.EmptyProductCodeTemplateOverride,
                              af.Description,
                              af.EmptyBundleProductCodeTemplateOverride,
                              af.IsFullyTracked
                          from AssetFamilies af";
            // Holds the values for the positional ? markers in the order they appear in the SQL.
            var queryParameters = new List<object>();

            if (input.HasValue())
            {
                var searchExpression = new SearchString(input).ToFuzzyMatchExpression(true);
                // These fill the two markers of the like clause below: the pattern first, then a
                // backslash as its escape character, so a backslash inside the pattern makes the
                // next character literal.
                queryParameters.AddRange(new[] { searchExpression, @"\" });
                // The query and its parameter list are replaced together by the tuple that
                // AddOrdering returns, so any markers it adds stay aligned with their values.
                query += " where Upper(af.Name) like ? escape ?";
                (query, queryParameters) = RepositoryUtilities.AddOrdering(query, queryParameters, input, "af.Name");
            }

            // The limit is appended last because SQL needs it after any ordering clause that
            // AddOrdering may have added.
            query += " limit 200";

            using (var connection = _databaseManager.ConnectionFor<AssetFamilyTable>())
            {
                return connection
                    .Query<AssetFamilyTable>(query, queryParameters.ToArray())
                    .Select(CreateAssetFamily)
                    .ToList();
            }
        }

        public List<AssetFamily> GetAllAssetFamilies()
        {
            using (var connection = _databaseManager.ConnectionFor<AssetFamilyTable>())
            {
                return connection.Table<AssetFamilyTable>().ToList().Select(CreateAssetFamily).ToList();
            }
        }

        /// <summary>
        /// Copies every stored column into the model; each read method in this class goes through
        /// it.
        /// </summary>
        private AssetFamily CreateAssetFamily(AssetFamilyTable af)
        {
            return new AssetFamily
            {
                Id = af.Id,
                Name = af.Name,
                Description = af.Description,
                IsFullyTracked = af.IsFullyTracked,
                IsLiquid = af.IsLiquid,
                EmptyProductCodeTemplateOverride = af.EmptyProductCodeTemplateOverride,
                EmptyBundleProductCodeTemplateOverride = af.EmptyBundleProductCodeTemplateOverride,
                InitializationCode = af.InitializationCode
            };
        }

        public int CountAssetFamilies()
        {
            using (var connection = _databaseManager.ConnectionFor<AssetFamilyTable>())
            {
                // Counts all rows in AssetFamilies with no filter, giving 0 for an empty table.
                return connection.ExecuteScalar<int>(@"select count(1) from AssetFamilies");
            }
        }
    }
}
