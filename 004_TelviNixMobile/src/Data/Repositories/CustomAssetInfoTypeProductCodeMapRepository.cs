/*
 * Looks up the one product code mapping row that matches a full set of custom asset info criteria.
 * GetFor adds one filter per criterion to a table query, runs it, and maps the first match with
 * MapToModel. The match is exact on every column: a null argument does not mean "any value", it
 * requires the column to be null.
 */
using System.Linq;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories
{
    public class CustomAssetInfoTypeProductCodeMapRepository : ICustomAssetInfoTypeProductCodeMapRepository
    {
        private readonly IDatabaseManager databaseManager;

        public CustomAssetInfoTypeProductCodeMapRepository(IDatabaseManager databaseManager)
        {
            this.databaseManager = databaseManager;
        }

        /// <summary>
        /// AssetType is stored as a nullable number and cast back to the nullable FilterAssetType
        /// enum, with null kept as null.
        /// </summary>
        private CustomAssetInfoTypeProductCodeMap MapToModel(CustomAssetInfoTypeProductCodeMapTable table)
        {

            return new CustomAssetInfoTypeProductCodeMap
            {
                AssetFamilyId = table.AssetFamilyId,
                AssetType = table.AssetType != null ? (CustomAssetInfoTypeProductCodeMap.FilterAssetType?)table.AssetType : null,
                IsLiquid = table.IsLiquid,
                OwnershipId = table.OwnershipId,
                TypeId1 = table.TypeId1,
                TypeId2 = table.TypeId2,
                Value1 = table.Value1,
                Value2 = table.Value2,
                ValueToUse = table.ValueToUse
            };
        }

        /// <summary>
        /// Example: caiTypeId1 = 5 and caiValue1 = "A", with every other argument null, matches
        /// only rows where TypeId1 = 5, Value1 = "A", and TypeId2, AssetFamilyId, OwnershipId,
        /// IsLiquid and AssetType are all null. It returns null when no row matches.
        /// </summary>
        public CustomAssetInfoTypeProductCodeMap GetFor(
            int? caiTypeId1, string caiValue1,
            int? caiTypeId2, string caiValue2,
            int? assetFamilyId,
            int? ownershipId,
            bool? isLiquid,
            CustomAssetInfoTypeProductCodeMap.FilterAssetType? assetType)
        {
            using (var connection = databaseManager.ConnectionFor<CustomAssetInfoTypeProductCodeMapTable>())
            {
                var query =  connection.Table<CustomAssetInfoTypeProductCodeMapTable>();

                // The value is compared only when its type id is given. Without a type id, the row
                // must have no TypeId1, whatever Value1 holds.
                query = caiTypeId1.HasValue  
                    ? query.Where(c => c.TypeId1 == caiTypeId1.Value && c.Value1 == caiValue1)
                    : query.Where(c => c.TypeId1 == null);

                query = caiTypeId2.HasValue
                    ? query.Where(c => c.TypeId2 == caiTypeId2.Value && c.Value2 == caiValue2)
                    : query.Where(c => c.TypeId2 == null);

                query = assetFamilyId.HasValue
                    ? query.Where(c => c.AssetFamilyId == assetFamilyId.Value)
                    : query.Where(c => c.AssetFamilyId == null);

                query = ownershipId.HasValue
                    ? query.Where(c => c.OwnershipId == ownershipId.Value)
                    : query.Where(c => c.OwnershipId == null);

                query = isLiquid.HasValue
                    ? query.Where(c => c.IsLiquid == isLiquid.Value)
                    : query.Where(c => c.IsLiquid == null);

                // The enum is compared through its short value, which matches how MapToModel reads
                // the column back.
                query = assetType.HasValue
                    ? query.Where(c => c.AssetType == (short)assetType.Value)
                    : query.Where(c => c.AssetType == null);

                // If more than one row meets all six conditions, the first one the query returns
                // is used, because no ordering is applied.
                var row = query.FirstOrDefault();

                return row != null ? MapToModel(row) : null;
            }
        }
    }
}
