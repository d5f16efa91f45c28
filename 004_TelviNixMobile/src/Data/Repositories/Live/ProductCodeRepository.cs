/*
 * Builds SQL text for product code lookups, counts and searches, runs it through the inherited
 * query helpers, and returns ProductCode rows directly as models. GetBaseQuery supplies the select
 * with the asset type, group and category joins. GetSearchTypeWhereFragment turns search-type
 * flags and an optional empty-code id into conditions. AddActionIdFilter appends an exclusion for
 * product codes disallowed for an action. The pieces are combined in a fixed order (select or
 * count head, joins, where conditions, then the action filter), because each later piece picks "
 * where " or " and " from what came before.
 */
using System.Linq.Expressions;
using TelviNix.Mobile.UI.Controllers.Search;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using System.Collections;
using ServiceStack;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Data.Repositories.Live;

public class ProductCodeRepository : BaseRepository<ProductCode, ProductCode>, IProductCodeRepository
{
    /// <summary>
    /// Inner join, so only product codes that also have a row in ProductCodesForContainers remain;
    /// it is added when the ContainerProductCodes flag is set.
    /// </summary>
    private const string ContainerJoin = " join ProductCodesForContainers pcfc on pcfc.Id = pc.Id";

    private const string AssetTypeJoin = " join AssetTypes t on pc.AssetTypeId = t.Id";

    private const string AssetGroupJoin = " join AssetGroups g on t.AssetGroupId = g.Id";

    /// <summary>
    /// Inner join into the ref schema's CustomInfo keyed by ItemId; the initializable condition in
    /// GetSearchTypeWhereFragment reads alias ci, so the two must be used together.
    /// </summary>
    private const string CustomInfoJoin = " join ref.CustomInfo ci on ci.ItemId = pc.Id";

    /// <summary>
    /// Links a product code to asset families at four levels: an exact product code match, or with
    /// ProductCodeId 0 a match on asset type, with AssetTypeId 0 on asset group, and with
    /// AssetGroupId 0 on asset category. Aliases pc, t and g must already be in scope.
    /// </summary>
    private const string AssetFamilyJoin = " join AssetFamilyClassifications afc on (\n                    (afc.ProductCodeId = pc.Id) or\n                    (afc.ProductCodeId = 0 and afc.AssetTypeId = pc.AssetTypeId) or\n                    (afc.AssetTypeId = 0 and afc.AssetGroupId = t.AssetGroupId) or\n                    (afc.AssetGroupId = 0 and afc.AssetCatId = g.AssetCategoryId))\n                join AssetFamilies af on afc.AssetFamilyId = af.Id ";

    /// <summary>
    /// The same classification join, extended to the family's collection under alias afcc so that a
    /// collection id can be filtered on.
    /// </summary>
    private const string AssetFamilyCollectionJoin = " join AssetFamilyClassifications afc on (\n                    (afc.ProductCodeId = pc.Id) or\n                    (afc.ProductCodeId = 0 and afc.AssetTypeId = pc.AssetTypeId) or\n                    (afc.AssetTypeId = 0 and afc.AssetGroupId = t.AssetGroupId) or\n                    (afc.AssetGroupId = 0 and afc.AssetCatId = g.AssetCategoryId))\n                join AssetFamilies af on afc.AssetFamilyId = af.Id " +
                                                     " join AssetFamilyCollections afcc on afcc.Id = af.AssetFamilyCollectionId ";

    public ProductCodeRepository(IDatabaseManager databaseManager) : base(DatabaseType.All, databaseManager)
    {
    }

    /// <summary>
    /// Counts product codes using the filters GetMany applies, but builds its own joins because it
    /// skips the base select; only the joins that the chosen flags and family filters reference are
    /// added.
    /// </summary>
    public int CountProductCodes(ProductSearchTypes searchType, int? emptyProductCodeId = null, int? assetFamilyId = null, int? assetFamilyCollectionId = null,
        IEnumerable<int>? limitToIds = null, int? currentActionId = null)
    {
        var args = new List<object>();

        // Ids are inlined as a comma-separated literal rather than bound as parameters; for ids 4
        // and 9 the clause becomes "where pc.Id in (4,9)".
        var limitToIdsWhere = limitToIds.HasItems() ? limitToIds!.ToCsv().Trim() : null;
        var searchTypeWhereQuery = limitToIdsWhere.HasValue() ? $"where pc.Id in ({limitToIdsWhere})" : string.Empty;
        var whereFragment = GetSearchTypeWhereFragment(searchType, emptyProductCodeId);

        // Whichever of the id list or the flag conditions comes first opens the where clause;
        // ActiveProductCodes with no ids gives " where  pc.Status = 0 ".
        if (whereFragment.HasValue())
            searchTypeWhereQuery += searchTypeWhereQuery.HasValue() ? $" and {whereFragment}" : $" where {whereFragment}";

        var containerJoin = searchType.HasFlag(ProductSearchTypes.ContainerProductCodes) ? ContainerJoin : null;
        // The bulk condition reads t.IsBulkTank, so the asset type join is needed only when that
        // flag is set.
        var assetTypeJoin = searchType.HasFlag(ProductSearchTypes.BulkProductCodes) ? AssetTypeJoin : null;
        var customInfoJoin = searchType.HasFlag(ProductSearchTypes.InitializableProductCodes) ? CustomInfoJoin : null;

        string? assetFamilyJoin = null;

        // The family join reads t and g, so the asset type join is added here unless the bulk flag
        // already added it, which avoids a duplicate alias t; the family id is inlined as a
        // literal.
        if (assetFamilyId != null)
        {
            assetFamilyJoin = string.Empty;

            if (assetTypeJoin.DoesNotHaveValue())
                assetFamilyJoin += AssetTypeJoin;

            assetFamilyJoin += AssetGroupJoin;
            assetFamilyJoin += AssetFamilyJoin;
            searchTypeWhereQuery += searchTypeWhereQuery.HasValue() ? $" and af.Id = {assetFamilyId} " : $" where af.Id = {assetFamilyId} ";
        }
        else if (assetFamilyCollectionId != null)
        {
            assetFamilyJoin = string.Empty;

            if (assetTypeJoin.DoesNotHaveValue())
                assetFamilyJoin += AssetTypeJoin;

            assetFamilyJoin += AssetGroupJoin;
            assetFamilyJoin += AssetFamilyCollectionJoin;
            searchTypeWhereQuery += searchTypeWhereQuery.HasValue() ? $" and afcc.Id = {assetFamilyCollectionId} " : $" where afcc.Id = {assetFamilyCollectionId} ";
        }

        // Null join strings interpolate as empty text. The action filter that follows checks
        // searchTypeWhereQuery to choose between " where " and " and ".
        var query = $"select count(1) from ProductCodes pc {containerJoin} {assetTypeJoin} {customInfoJoin} {assetFamilyJoin} {searchTypeWhereQuery}";
        
        (query, args) = AddActionIdFilter(query, args, "pc", currentActionId, searchTypeWhereQuery.HasValue());
        // args holds at most the action id, which matches the single placeholder the action filter
        // may add.
        return ExecuteScalar<int>(query, args.ToArray());
    }

    /// <summary>
    /// Searches all product codes for the one whose EmptyProductCodeId matches. There is no order
    /// by, so if several codes share that empty code, the row returned is whichever the database
    /// yields first.
    /// </summary>
    public ProductCode? GetFullForEmpty(int emptyProductCodeId)
    {
        var query = GetBaseQuery(ProductSearchTypes.AllProductCodes, null, null) +
                    @"
                                    where pc.EmptyProductCodeId = ?";

        var productCode = QueryFirstItemAsModel(query, emptyProductCodeId);

        return productCode;
    }

    /// <summary>
    /// Returns null when no row has the id.
    /// </summary>
    public virtual ProductCode? Get(int id)
    {
        var query = GetBaseQuery(ProductSearchTypes.AllProductCodes, null, null) +
                    @"
                                    where pc.Id = ?";

        var productCode = QueryFirstItemAsModel(query, id);

        return productCode;
    }

    /// <summary>
    /// The search type adds only the flag joins of GetBaseQuery, not the flag where conditions, so
    /// a container or initializable search returns null for a code that lacks the joined row.
    /// </summary>
    public virtual ProductCode? GetByIdForSearchType(int id, ProductSearchTypes productSearchType)
    {
        var query = GetBaseQuery(productSearchType, null, null) +
                    @"
                                    where pc.Id = ?";

        var productCode = QueryFirstItemAsModel(query, id);

        return productCode;
    }

    /// <summary>
    /// Requires both the id and the empty code, so a full code linked to a different empty code
    /// yields null.
    /// </summary>
    public ProductCode? GetByIdForSearchTypeAndEmptyProductCode(int id, ProductSearchTypes productSearchType, int emptyProductCodeId)
    {
        var query = GetBaseQuery(productSearchType, null, null) +
                    @"
                                    where pc.Id = ?
                                    and pc.EmptyProductCodeId = ?";

        var productCode = QueryFirstItemAsModel(query, id, emptyProductCodeId);

        return productCode;
    }

    /// <summary>
    /// A row must pass both the like on the escaped, wildcard-surrounded upper-case name and the
    /// database REGEXP function applied to the name with regexPattern.
    /// </summary>
    public ProductCode? GetByNameUsingRegex(string productCodeName, string regexPattern, ProductSearchTypes productSearchType)
    {
        var query = GetBaseQuery(productSearchType, null, null) +
                    @"
                                    where Upper(pc.Name) like ? escape '\'
                                    and REGEXP(pc.Name, ?)";

        var regex = productCodeName.ToUpperInvariant().EscapeAndSurroundWithWildCards();

        var productCode = QueryFirstItemAsModel(query, regex, regexPattern);

        return productCode;
    }

    public ProductCode? GetByName(string productCodeName, ProductSearchTypes productSearchType)
    {
        var query = GetBaseQuery(productSearchType, null, null) +
                    @"
                                    where Upper(pc.Name) like ? escape '\'";

        // No wildcards are added, so the like compares against the whole upper-cased name, making
        // this a case-insensitive full-name match.
        var name = productCodeName.ToUpperInvariant().EscapeAsString();
        var productCode = QueryFirstItemAsModel(query, name);

        return productCode;
    }

    /// <summary>
    /// Matches OriginalName instead of Name; otherwise it works like GetByName.
    /// </summary>
    public ProductCode? GetByNameForProductCodeGeneration(string productCodeName, ProductSearchTypes productSearchType)
    {
        var query = GetBaseQuery(productSearchType, null, null) +
                    @"
                                    where Upper(pc.OriginalName) like ? escape '\'";

        var name = productCodeName.ToUpperInvariant().EscapeAsString();
        var productCode = QueryFirstItemAsModel(query, name);

        return productCode;
    }

    /// <summary>
    /// A full-name match limited to codes that belong to the given empty product code.
    /// </summary>
    public ProductCode? GetByNameForEmptyProductCode(string productCodeName, ProductSearchTypes productSearchType, int emptyProductCodeId)
    {
        var query = GetBaseQuery(productSearchType, null, null) +
                    @"
                                    where Upper(pc.Name) like ? escape '\'
                                    and pc.EmptyProductCodeId = ?";

        var name = productCodeName.ToUpperInvariant().EscapeAsString();
        var productCode = QueryFirstItemAsModel(query, name, emptyProductCodeId);

        return productCode;
    }

    /// <summary>
    /// Returns every match with no row cap. "where 1 = 1" lets each later condition start with "
    /// and ", which is why the action filter is told that a where clause already exists.
    /// </summary>
    public IEnumerable<ProductCode>? GetMany(ProductSearchTypes searchType, int? emptyProductCodeIdFilter = null, int? assetFamilyId = null, int? assetFamilyCollectionId = null, IEnumerable<int>? limitToIds = null, int? currentActionId = null)
    {
        var args = new List<object>();
        // GetBaseQuery places any family or collection filter inside the join, not in this where
        // clause.
        var query = GetBaseQuery(searchType, assetFamilyId, assetFamilyCollectionId) + " where 1 = 1 ";

        if (limitToIds.HasItems())
        {
            var limitToIdsWhere = limitToIds!.ToCsv().Trim();
            query += " and pc.Id in (" + limitToIdsWhere + ")";
        }

        var whereFragment = GetSearchTypeWhereFragment(searchType, emptyProductCodeIdFilter);

        if (whereFragment.HasValue())
        {
            query += " and " + whereFragment;
        }

        (query, args) = AddActionIdFilter(query, args, "pc", currentActionId, true);
        // The only bound argument is the action id, if one is given; ids and the empty code id are
        // inlined.
        var productCodes = QueryItemsAsModels(query, args.ToArray());
        return productCodes;
    }

    /// <summary>
    /// Empty input is delegated to GetMany, which has no 200-row cap and no ordering. Otherwise
    /// every search term must match.
    /// </summary>
    public IEnumerable<ProductCode> SearchProductCodes(string? input,
        ProductSearchTypes searchType,
        int? emptyProductCodeId = null,
        int? assetFamilyId = null,
        int? assetFamilyCollectionId = null,
        IEnumerable<int>? limitToIds = null,
        int? currentActionId = null)
    {
        if (input.DoesNotHaveValue())
        {
            return GetMany(searchType, emptyProductCodeId, assetFamilyId, assetFamilyCollectionId, limitToIds, currentActionId);
        }

        var query = GetBaseQuery(searchType, assetFamilyId, assetFamilyCollectionId);
        query += " where 1 = 1 ";

        var whereFragment = GetSearchTypeWhereFragment(searchType, emptyProductCodeId);
        if (whereFragment.HasValue())
        {
            query += " and " + whereFragment;
        }

        var args = new List<object>();

        var searchString = new SearchString(input!);

        // Each term becomes its own like over the combined name, type, group, category and
        // description text, so all terms must appear. A backslash is bound as the escape for each
        // term, so args grows by two per term, in placeholder order.
        foreach (var term in searchString.ToTermMatchList(true))
        {
            query +=
                " and Upper(pc.Name || ' ' || t.Name || ' ' || g.Name || ' ' || c.Name || ' ' || pc.Description) like ? escape ?";
            args.AddRange(new[] { term, @"\" });
        }

        // The id list is inlined, so it does not shift the positions of bound arguments.
        if (limitToIds.HasItems())
        {
            var limitToIdsWhere = limitToIds!.ToCsv().Trim();
            query += " and pc.Id in (" + limitToIdsWhere + ")";
        }

        (query, args) = AddActionIdFilter(query, args, "pc", currentActionId, true);
        (query, args) = AddOrdering(query, args, input, "pc.Name");

        // The cap is applied after the action filter and ordering, keeping at most 200 rows.
        query += " limit 200";

        var productCodes = QueryItemsAsModels(query, args.ToArray());

        return productCodes;
    }

    /// <summary>
    /// Builds the select shared by every lookup and always joins asset type, group and category to
    /// fill those model fields. These are inner joins, so a product code without a matching type,
    /// group or category is never returned.
    /// </summary>
    private string GetBaseQuery(ProductSearchTypes searchType, int? assetFamilyId, int? assetFamilyCollectionId)
    {
        var query = @"select
                                pc.Id,
                                pc.Name,
                                pc.OriginalName,
                                pc.Description,
                                t.Id as AssetTypeId,
                                t.Name as AssetTypeName,
                                g.Id as AssetGroupId,
                                g.Name as AssetGroupName,
                                c.Id as AssetCategoryId,
                                c.Name as AssetCategoryName,
                                pc.IsVolumeRequiredDuringDelivery,
                                pc.IsLotNumberRequiredDuringDelivery,
                                pc.IsLotNumberRequiredDuringPick,
                                pc.IsLotNumberRequiredDuringLoad,
                                pc.IsLotNumberRequiredDuringUnload,
                                pc.Status,
                                pc.IsEmpty,
                                pc.EmptyProductCodeId,
                                pc.UNNumber,
                                pc.UNHazardIdentifier,
                                pc.ShortDescription,
                                t.IsBulkTank,
                                pc.FixedDefaultVolume,
                                pc.UnitOfMeasureId,
                                pc.SecondaryUnitOfMeasureId
                            from ProductCodes pc
                            inner join AssetTypes t on pc.AssetTypeId = t.Id
                            join AssetGroups g on t.AssetGroupId = g.Id
                            join AssetCategories c on g.AssetCategoryId = c.Id
                            ";

        // Flag joins come after the base joins; AssetFamilyJoin, added below, reads t and g.
        if (searchType.HasFlag(ProductSearchTypes.InitializableProductCodes))
        {
            query += CustomInfoJoin;
        }

        if (searchType.HasFlag(ProductSearchTypes.ContainerProductCodes))
        {
            query += ContainerJoin;
        }

        // query is never empty at this point, so " and af.Id = ..." is appended and extends the ON
        // clause of the AssetFamilies join just added, leaving callers' where clauses unaffected.
        if (assetFamilyId != null)
        {
            query += AssetFamilyJoin;

            query += query.HasValue() ? $" and af.Id = {assetFamilyId} " : $" af.Id = {assetFamilyId} ";
        }
        // Likewise, the collection id extends the ON clause of the AssetFamilyCollections join.
        if (assetFamilyCollectionId != null)
        {
            query += AssetFamilyCollectionJoin;

            query += query.HasValue() ? $" and afcc.Id = {assetFamilyCollectionId} " : $" afcc.Id = {assetFamilyCollectionId} ";
        }

        return query;
    }

    /// <summary>
    /// Each set flag adds one condition and a non-null empty code id adds another, all joined by "
    /// and ". No flags and no id give an empty string, which callers test before appending.
    /// ActiveProductCodes with FullProductCodes gives " pc.Status = 0  and  pc.IsEmpty = 0 ".
    /// </summary>
    private string GetSearchTypeWhereFragment(ProductSearchTypes searchType, int? emptyProductCodeId)
    {
        var whereSections = new List<string>();

        if (searchType.HasFlag(ProductSearchTypes.InitializableProductCodes))
        {
            // Reads alias ci, so the query must include CustomInfoJoin.
            whereSections.Add(" ci.TypeId = 80 and ci.BooleanValue = 1 ");
        }

        if (searchType.HasFlag(ProductSearchTypes.ActiveProductCodes))
        {
            whereSections.Add(" pc.Status = 0 ");
        }

        if (searchType.HasFlag(ProductSearchTypes.FullProductCodes))
        {
            whereSections.Add(" pc.IsEmpty = 0 ");
        }

        if (searchType.HasFlag(ProductSearchTypes.BulkProductCodes))
        {
            // Reads alias t, which the base select always joins and CountProductCodes adds for
            // this flag.
            whereSections.Add(" t.IsBulkTank = 1");
        }

        if(emptyProductCodeId != null)
            whereSections.Add($" pc.EmptyProductCodeId = {emptyProductCodeId} ");

        return string.Join(" and ", whereSections);
    }

    /// <summary>
    /// With no action id, query and args are returned unchanged. Otherwise it appends a not-in
    /// subquery over ProductCodeDisallowedActions and adds the id to args last, so all earlier
    /// placeholders must already have their arguments in args.
    /// </summary>
    private (string query, List<object> args) AddActionIdFilter(string query, List<object> args, string productCodeAlias, int? currentActionId, bool alreadyHasWhereCondition)
    {
        if (currentActionId == null)
            return (query, args);

        var aditionalWherePrefix = alreadyHasWhereCondition ? " and " : " where ";

        query = $"{query} {aditionalWherePrefix} {productCodeAlias}.Id not in (Select pcda.ProductCodeId from ProductCodeDisallowedActions pcda Where pcda.ActionId = ?)";

        args.Add(currentActionId.Value);
        return (query, args);
    }

    /// <summary>
    /// Table and model are both ProductCode, so the row is returned as is.
    /// </summary>
    protected override ProductCode ConvertToModel(ProductCode table)
    {
        return table;
    }

    /// <summary>
    /// Gets the full product codes linked to the given empty code by calling GetMany over all
    /// product codes; the named argument skips the collection and id-list parameters.
    /// </summary>
    public IEnumerable<ProductCode>? GetFullProductCodesFor(ProductCode emptyProductCode, int? assetFamilyId = null, int? mobileActionId = null)
    {
        return GetMany(ProductSearchTypes.AllProductCodes, emptyProductCode.Id, assetFamilyId, currentActionId: mobileActionId);
    }
}
