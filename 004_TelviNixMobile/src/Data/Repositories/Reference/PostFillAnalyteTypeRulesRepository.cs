/*
 * Finds the post-fill analyte type rules that apply to an asset. Each rule stores a
 * comma-separated id list per dimension (asset category, group, type, location, action and product
 * code), or '-1' for a dimension it does not restrict. A rule is returned only when all six
 * dimensions match.
 */
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public class PostFillAnalyteTypeRulesRepository : BaseRepository<PostFillAnalyteTypeRulesTable, PostFillAnalyteTypeRule>
{
    public PostFillAnalyteTypeRulesRepository(IDatabaseManager databaseManager) : base(DatabaseType.Reference, databaseManager)
    {
    }

    public IEnumerable<PostFillAnalyteTypeRule> GetForAssetDetails(int assetCategoryId, int assetGroupId, int assetTypeId, int productCodeId, int locationId, int actionId)
    {
        // Each list is wrapped in commas before the like test so that only whole ids match. For
        // example, a filter of '4,12' becomes ',4,12,', which matches '%,12,%' but not '%,2,%'.
        var sql = @"Select Id
                                ,AssetCatIdFilter
                                ,AssetGroupIdFilter
                                ,AssetTypeIdFilter
                                ,Description
                                ,LocationIdFilter
                                ,ActionIdFilter
                                ,ProductCodeIdFilter
                                From PostFillAnalyteTypeRules
                                Where (',' || AssetCatIdFilter || ',' like ? or AssetCatIdFilter = '-1')
                                  And (',' || AssetGroupIdFilter || ',' like ? or AssetGroupIdFilter = '-1')
                                  And (',' || AssetTypeIdFilter || ',' like ? or AssetTypeIdFilter = '-1')
                                  And (',' || LocationIdFilter || ',' like ? or LocationIdFilter = '-1')
                                  And (',' || ActionIdFilter || ',' like ? or ActionIdFilter = '-1')
                                  And (',' || ProductCodeIdFilter || ',' like ? or ProductCodeIdFilter = '-1')";

        // The patterns must follow the placeholder order in the SQL, so the product code id goes
        // last even though it is the fourth method parameter.
        var model = QueryItemsAsModels(sql, new object[] { 
            $"%,{assetCategoryId},%", 
            $"%,{assetGroupId},%", 
            $"%,{assetTypeId},%", 
            $"%,{locationId},%", 
            $"%,{actionId},%", 
            $"%,{productCodeId},%" 
        });
        return model;
    }

    protected override PostFillAnalyteTypeRule ConvertToModel(PostFillAnalyteTypeRulesTable table)
    {
        return new PostFillAnalyteTypeRule
        {
            Id = table.Id,
            AssetCatIdFilter = table.AssetCatIdFilter,
            AssetGroupIdFilter = table.AssetGroupIdFilter,
            AssetTypeIdFilter = table.AssetTypeIdFilter,
            Description = table.Description,
            LocationIdFilter = table.LocationIdFilter,
            ActionIdFilter = table.ActionIdFilter,
            ProductCodeFilter = table.ProductCodeFilter
        };
    }
}
