/*
 * Reads custom asset info type definitions from the reference database. It answers existence
 * checks for one or many ids, loads single or several types, and maps table rows to models. Exists
 * and DoesNotExist both go through Get. GetMany builds SQL text and maps its rows through
 * ConvertToModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ServiceStack;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class CustomAssetInfoTypeRepository : BaseRepository<CustomAssetInfoTypeTable, CustomAssetInfoType>,
        ICustomAssetInfoTypeRepository
    {
        public CustomAssetInfoTypeRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Reference, databaseManager)
        {
        }

        /// <summary>
        /// Loads the whole row through Get just to test it for null.
        /// </summary>
        public bool Exists(int id)
        {
            return Get(id) != null;
        }

        public bool DoesNotExist(int typeId)
        {
            return !Exists(typeId);
        }

		public CustomAssetInfoType Get(int id)
		{
			return GetSingleItemAsModel(cait => cait.Id == id);
		}

		protected override CustomAssetInfoType ConvertToModel(CustomAssetInfoTypeTable table)
        {
            CustomAssetInfoType type = new CustomAssetInfoType();
            type.Id = table.Id;
            // DataType is produced by Enum.Parse on the text of the stored value. A value that
            // text cannot be parsed from throws while converting.
            type.DataType = (DataType)Enum.Parse(typeof(DataType), table.DataType.ToString());
            type.Name = table.Name;
            type.FormatString = table.FormatString;
            type.IsCopiedForwardOnNextAsset = table.IsCopiedForwardOnNextAsset;
            type.UnitOfMeasureTypeId = table.UnitOfMeasureTypeId;
            type.BooleanOptionNames = table.BooleanOptionNames;
            type.SortOrder = table.SortOrder;

            return type;
        }

        /// <summary>
        /// The result is true only when the number of matching rows equals the number of ids
        /// passed.
        /// </summary>
        public bool AllExist(params int[] typeIds)
        {
            int found = 0;

            found = GetListAsModels(cait => typeIds.Contains(cait.Id))
                .Count();

            // Duplicates make this false. For example, ids {4, 4} with row 4 present find 1 row
            // against a length of 2. An empty array finds 0 rows against 0 and returns true.
            return found == typeIds.Length;
        }

        public IEnumerable<CustomAssetInfoType> GetMany(IEnumerable<int> limitToIds = null)
        {
            // When None reports no ids, an empty sequence is returned and no query is run.
            if (limitToIds.None())
            {
                return Enumerable.Empty<CustomAssetInfoType>();
            }

            const string QueryFormat = @"select
                            Id,
                            DataType,
                            Name,
                            FormatString,
                            IsCopiedForwardOnNextAsset,
                            UnitOfMeasureTypeId,
                            BooleanOptionNames
                            from CustomAssetInfoTypes";

            string query = QueryFormat;

            // The ids are spliced into the SQL as text. For example, {3, 7} gives "where Id in
            // (3,7)". Trim removes surrounding whitespace from the CSV text first.
            query += " where Id in (" + limitToIds.ToCsv().Trim() + ")";

            return QueryItemsAsModels(query);
        }
    }
}
