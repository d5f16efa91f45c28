/*
 * Reads and updates custom info values in the reference database. Values are filtered by item id
 * together with type ids or category ids. The queries use positional "?" placeholders, so the
 * arguments must be passed in the order the placeholders appear. Id lists are spliced into the SQL
 * text as comma-separated numbers. Rows are mapped to models by ConvertToModel.
 */
using ServiceStack;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using System.Collections.Generic;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class CustomInfoRepository : BaseRepository<CustomInfoTable, CustomInfo>, ICustomInfoRepository
    {
        /// <summary>
        /// The arguments bind in order: item id first, then type id.
        /// </summary>
        private const string Query = @"select
                                        Id,
                                        ItemId,
                                        TypeId,
                                        Value,
                                        BooleanValue
                                    from CustomInfo
                                    where ItemId = ?
                                    and TypeId = ?";

        private const string QueryForType = @"select
                                        Id,
                                        ItemId,
                                        TypeId,
                                        Value,
                                        BooleanValue
                                    from CustomInfo
                                    where TypeId = ?";

        private const string QueryForItemIdAndCategories = @"select
                                        ci.Id,
                                        ci.ItemId,
                                        ci.TypeId,
                                        ci.Value,
                                        ci.BooleanValue
                                    from CustomInfo ci
                                    join CustomInfoTypes cit on ci.TypeId = cit.Id
                                    where ci.ItemId = ?";

        public CustomInfoRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Reference, databaseManager)
        {
        }

        /// <summary>
        /// Passes itemId and typeId in the same order as the placeholders in Query.
        /// </summary>
        public IEnumerable<CustomInfo> GetByItemIdAndTypeId(int itemId, int typeId)
        {
			return QueryItemsAsModels(Query, itemId, typeId);
        }

        public IEnumerable<CustomInfo> GetByTypeId(int typeId)
        {
			return QueryItemsAsModels(QueryForType, typeId);
        }

        /// <summary>
        /// Wraps the single category in an array so that the category-list query does all the work.
        /// </summary>
        public IEnumerable<CustomInfo> GetByItemIdAndCategory(int itemId, int categoryId)
        {
            return GetByItemIdAndCategoryIds(itemId, new[] { categoryId });
        }

        public IEnumerable<CustomInfo> GetByItemIdAndCategoryIds(int itemId, int[] categoryIds)
        {
            // Unlike GetByItemIdAndTypeIds, which returns an empty result for no ids, this method
            // throws.
            if (categoryIds.None())
            {
                throw new System.InvalidOperationException("This method requires at least one category id because custom info values can have the same item id across different categories (e.g., Holder 1 versus Asset Type 1).");
            }

            // For example, categories {2, 5} become "2,5" and the query ends with "cit.CategoryId
            // in (2,5)". Only the item id is passed as a bound parameter.
            var catIds = categoryIds.ToCsv().Trim();

            // The join to CustomInfoTypes is what gives each value a category, so values whose
            // type has no row in CustomInfoTypes are left out.
            const string QueryFormat = @"select
                                        ci.Id,
                                        ci.ItemId,
                                        ci.TypeId,
                                        ci.Value,
                                        ci.BooleanValue
                                    from CustomInfo ci
                                    join CustomInfoTypes cit on ci.TypeId = cit.Id
                                    where ci.ItemId = ? and cit.CategoryId in ({0})";

            string query = string.Format(QueryFormat, catIds);

            return QueryItemsAsModels(query, itemId);
        }

        /// <summary>
        /// Only updates existing rows. If no row has this item and type pair, nothing is inserted
        /// and nothing changes. The arguments follow the placeholder order: value, item id, type
        /// id.
        /// </summary>
        public void SetValue(int itemId, int typeId, string value)
        {
            const string QueryFormat = @"update CustomInfo set Value = ? where ItemId = ? and TypeId = ?";

            Execute(QueryFormat, value, itemId, typeId);
        }

        protected override CustomInfo ConvertToModel(CustomInfoTable table)
        {
            return new CustomInfo
            {
                Id = table.Id,
                TypeId = table.TypeId,
                BooleanValue = table.BooleanValue,
                ItemId = table.ItemId,
                Value = table.Value
            };
        }
		
		/// <summary>
		/// A null or empty typeIds array returns an empty sequence without running a query.
		/// </summary>
		public virtual IEnumerable<CustomInfo> GetByItemIdAndTypeIds(int itemId, int[] typeIds)
		{
			if (typeIds == null || typeIds.Length == 0)
			{
				return System.Linq.Enumerable.Empty<CustomInfo>();
			}

			// For example, {10, 11} becomes "10,11", giving "TypeId IN (10,11)". The item id stays
			// a bound parameter.
			string typeIdsCsv = string.Join(",", typeIds);
			string sql = $@"
                SELECT Id, ItemId, TypeId, Value, BooleanValue
                FROM CustomInfo
                WHERE ItemId = ? AND TypeId IN ({typeIdsCsv})
            ";

			return QueryItemsAsModels(sql, itemId);
		}

    }
}
