/*
 * Reads custom asset info type definitions from local storage and maps each row to a
 * CustomAssetInfoType model. Get fetches one type by id, Exists reports whether Get found it, and
 * GetAll returns every type. MapToModel turns a missing row into null, which is what lets Get
 * return null and Exists return false.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories
{
    public class CustomAssetInfoTypeRepository : ICustomAssetInfoTypeRepository
    {
        private readonly IDatabaseManager databaseManager;

        public CustomAssetInfoTypeRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        public bool Exists(int id)
        {
            return Get(id) != null;
        }

        public CustomAssetInfoType Get(int id)
        {
            using (var connection = databaseManager.ConnectionFor<CustomAssetInfoTypeTable>())
            {
                // SingleOrDefault returns null when no row has the id and throws when more than
                // one row has it.
                var customAssetInfoType = connection.Table<CustomAssetInfoTypeTable>().SingleOrDefault(t => t.Id == id);
                var displayCustomAsset = MapToModel(customAssetInfoType);

                return displayCustomAsset;
            }
        }

        public List<CustomAssetInfoType> GetAll()
        {
            using (var connection = databaseManager.ConnectionFor<CustomAssetInfoTypeTable>())
            {
                return connection.Table<CustomAssetInfoTypeTable>().ToList().Select(MapToModel).ToList();
            }
        }

        /// <summary>
        /// Returns null for a null row so that Get can pass along a failed lookup without a
        /// separate check.
        /// </summary>
        private CustomAssetInfoType MapToModel(CustomAssetInfoTypeTable row)
        {
            if (row == null)
            {
                return null;
            }

            // DataType is converted by parsing the string form of the stored value. If that text
            // is neither a DataType member name nor a number, Enum.Parse throws.
            return new CustomAssetInfoType
            {
                Id = row.Id,
                DataType = (DataType)System.Enum.Parse(typeof(DataType), row.DataType.ToString()),
                Name = row.Name,
                FormatString = row.FormatString,
                IsCopiedForwardOnNextAsset = row.IsCopiedForwardOnNextAsset,
                UnitOfMeasureTypeId = row.UnitOfMeasureTypeId,
                BooleanOptionNames = row.BooleanOptionNames,
            };
        }
    }
}
