/*
 * Finds the single product-code mapping row for an exact combination of custom asset info types,
 * values, asset family, ownership, ownership type, liquidity and asset type, and converts it to
 * the model. GetFor narrows one table query with one filter per argument, then reads the first
 * row. ConvertToModel copies columns one for one. The only enum column is AssetType, which is
 * converted in both directions.
 */
using SQLite;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class CustomAssetInfoTypeProductCodeMapRepository : BaseRepository<CustomAssetInfoTypeProductCodeMapTable, CustomAssetInfoTypeProductCodeMap>,
        ICustomAssetInfoTypeProductCodeMapRepository
    {
        public CustomAssetInfoTypeProductCodeMapRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Reference, databaseManager)
        {
        }

        /// <summary>
        /// Copies each column across. The nullable stored AssetType becomes a nullable
        /// FilterAssetType: a stored number is cast to the enum and a missing value stays null.
        /// </summary>
        protected override CustomAssetInfoTypeProductCodeMap ConvertToModel(CustomAssetInfoTypeProductCodeMapTable table)
        {
            return new CustomAssetInfoTypeProductCodeMap
            {
                AssetFamilyId = table.AssetFamilyId,
                AssetType = table.AssetType.HasValue ? (CustomAssetInfoTypeProductCodeMap.FilterAssetType)table.AssetType.Value : null,
                IsLiquid = table.IsLiquid,
                OwnershipId = table.OwnershipId,
                OwnershipTypeId = table.OwnershipTypeId,
                TypeId1 = table.TypeId1,
                TypeId2 = table.TypeId2,
                Value1 = table.Value1,
                Value2 = table.Value2,
                ValueToUse = table.ValueToUse
            };
        }

        /// <summary>
        /// Every argument is an exact-match filter, not a wildcard. A null argument matches only
        /// rows whose column is null. For example, passing ownershipId null skips rows with
        /// OwnershipId 3 and keeps only rows with no ownership. Returns null when no row matches.
        /// </summary>
        public CustomAssetInfoTypeProductCodeMap GetFor(
            int? caiTypeId1,
            string caiValue1,
            int? caiTypeId2,
            string caiValue2,
            int? assetFamilyId,
            int? ownershipId,
            bool? isLiquid,
            CustomAssetInfoTypeProductCodeMap.FilterAssetType? assetType,
            int? ownershipTypeId)
        {
            // The query is lazy and runs at FirstOrDefault, so it must run inside this using
            // block, before the connection is disposed.
            using (var connection = GetConnection())
            {
                var query = connection.Table<CustomAssetInfoTypeProductCodeMapTable>();

                // A null value is searched for as the empty string. The substitution is made once
                // here so the lambda captures a non-null local.
                var caiValue1Param = caiValue1 ?? string.Empty;
                // Type and value are matched as a pair. When no type id is given, only rows with
                // no first type are kept, and Value1 is not checked.
                query = caiTypeId1.HasValue
                    ? query.Where(c => c.TypeId1 == caiTypeId1.Value && c.Value1 == caiValue1Param)
                    : query.Where(c => c.TypeId1 == null);

                var caiValue2Param = caiValue2 ?? string.Empty;
                query = caiTypeId2.HasValue
                    ? query.Where(c => c.TypeId2 == caiTypeId2.Value && c.Value2 == caiValue2Param)
                    : query.Where(c => c.TypeId2 == null);

                query = assetFamilyId.HasValue
                    ? query.Where(c => c.AssetFamilyId == assetFamilyId.Value)
                    : query.Where(c => c.AssetFamilyId == null);

                query = ownershipId.HasValue
                    ? query.Where(c => c.OwnershipId == ownershipId.Value)
                    : query.Where(c => c.OwnershipId == null);

                query = ownershipTypeId.HasValue
                    ? query.Where(c => c.OwnershipTypeId == ownershipTypeId.Value)
                    : query.Where(c => c.OwnershipTypeId == null);

                query = isLiquid.HasValue
                    ? query.Where(c => c.IsLiquid == isLiquid.Value)
                    : query.Where(c => c.IsLiquid == null);

                // The enum goes through short and then int so it is compared as a number with the
                // stored integer column.
                query = assetType.HasValue
                    ? query.Where(c => c.AssetType == (int)(short)assetType.Value)
                    : query.Where(c => c.AssetType == null);

                // No ordering is applied, so if several rows satisfy every filter, which one is
                // returned is left to the database.
                var item = query.FirstOrDefault();
                return item != null ? ConvertToModel(item) : null;
            }
        }
    }
}
