/*
 * Reads the links between sub-actions and custom asset info types from the reference database.
 * Each converted row is enriched with the sub-action name and the info type name, fetched through
 * the two injected repositories, so converting n rows costs 2n extra lookups. GetMany writes its
 * id list straight into its own SQL, and AllExist checks a set of ids by counting the rows that
 * match.
 */
using System.Collections.Generic;
using System.Linq;
using ServiceStack;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference
{
    public class SubActionCustomAssetInfoTypeRepository(
        IDatabaseManager databaseManager,
        CustomAssetInfoTypeRepository customAssetInfoTypeRepository,
        SubActionRepository subActionRepository)
        : BaseRepository<SubActionCustomAssetInfoTypesTable, SubActionCustomAssetInfoType>(
            DatabaseType.Reference,
            databaseManager), ISubActionCustomAssetInfoTypeRepository
    {
        public SubActionCustomAssetInfoType Get(int id)
        {
            return GetSingleItemAsModel(sacait => sacait.Id == id);
        }

        public IEnumerable<SubActionCustomAssetInfoType> GetBySubActionId(int subActionId)
        {
            return GetListAsModels(sacait => sacait.SubActionId == subActionId);
        }

        protected override SubActionCustomAssetInfoType ConvertToModel(SubActionCustomAssetInfoTypesTable table)
        {
            // Either lookup may come back null; the ?. below then leaves that name null instead of
            // throwing.
            var customAssetInfoType = customAssetInfoTypeRepository.Get(table.CustomAssetInfoTypeId);
            var subAction = subActionRepository.Get(table.SubActionId);

            return new SubActionCustomAssetInfoType
            {
                Id = table.Id,
                SubActionId = table.SubActionId,
                SubActionName = subAction?.Name,
                CustomAssetInfoTypeId = table.CustomAssetInfoTypeId,
                CustomAssetInfoTypeName = customAssetInfoType?.Name,
                AppliesToAllAssets = table.AppliesToAllAssets
            };
        }

        public bool AllExist(params int[] ids)
        {
            // A duplicate in the argument makes the count fall short, so AllExist(3, 3) is false
            // even when row 3 exists. An empty argument gives true, because zero matches equal
            // zero ids.
            return GetListAsModels(sacait => ids.Contains(sacait.Id)).Count() == ids.Length;
        }

        public IEnumerable<SubActionCustomAssetInfoType> GetMany(IEnumerable<int> limitToIds = null)
        {
            // With no ids to limit to, this returns an empty result rather than every row.
            if (limitToIds.None())
            {
                return [];
            }

            var sql = @"select
                            Id,
                            SubActionId,
                            CustomAssetInfoTypeId,
                            AppliesToAllAssets
                            from SubActionCustomAssetInfoTypes";

            // The ids are written into the SQL text by ToCsv instead of being bound as parameters,
            // and Trim removes surrounding whitespace from that text.
            sql += @" where Id in (" + limitToIds.ToCsv().Trim() + ")";

            // No parameters are passed, because the id list is already part of the SQL.
            return QueryItemsAsModels(sql);
        }
    }
}
