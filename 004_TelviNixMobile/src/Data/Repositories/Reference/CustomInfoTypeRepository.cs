/*
 * Reads custom info type definitions from the reference database. It provides existence checks and
 * single lookups, and converts rows, parsing the stored data type and category into enums. Exists
 * and DoesNotExist load the full row through Get.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using System;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class CustomInfoTypeRepository : BaseRepository<CustomInfoTypeTable, CustomInfoType>
    {
        public CustomInfoTypeRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Reference, databaseManager)
        {
        }

        public bool Exists(int id)
        {
            return Get(id) != null;
        }

        public bool DoesNotExist(int typeId)
        {
            return !Exists(typeId);
        }

		public CustomInfoType Get(int id)
		{
			return GetSingleItemAsModel(cit => cit.Id == id);
		}

		protected override CustomInfoType ConvertToModel(CustomInfoTypeTable table)
        {
            CustomInfoType type = new CustomInfoType();
            type.Id = table.Id;
            // DataType is parsed from its text as a DataType value and then cast to
            // CustomInfoDataTypes. The underlying number is kept across the cast.
            type.DataType = (CustomInfoDataTypes)Enum.Parse(typeof(DataType), table.DataType.ToString());
            type.Name = table.Name;
            type.FormatString = table.FormatString;
            type.BooleanOptionNames = table.BooleanOptionNames;
            // The category comes from the text of CategoryId through Enum.Parse. Text that cannot
            // be parsed throws while converting.
            type.Category = (CustomInfoTypeCategories)Enum.Parse(typeof(CustomInfoTypeCategories), table.CategoryId.ToString());

            return type;
        }
    }
}
