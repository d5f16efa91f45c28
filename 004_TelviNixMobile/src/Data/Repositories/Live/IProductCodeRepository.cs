/*
 * Queries product codes by a ProductSearchTypes mode plus optional narrowing values: an empty
 * product code id, asset family, family collection, an id list and the current action id.
 * CountProductCodes, GetMany and SearchProductCodes take the same optional filter set, so a count
 * and its matching list can be fetched with identical arguments. The remaining members fetch one
 * code by id or by name, some also tied to an empty product code.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.Data.Repositories.Live;

public interface IProductCodeRepository
{
    int CountProductCodes(ProductSearchTypes searchType,
        int? emptyProductCodeId = null, int? assetFamilyId = null, int? assetFamilyCollectionId = null, IEnumerable<int> limitToIds = null, int? currentActionId = null);

    ProductCode GetFullForEmpty(int emptyProductCodeId);
    ProductCode Get(int id);
    ProductCode GetByIdForSearchType(int id, ProductSearchTypes productSearchType);
    ProductCode GetByIdForSearchTypeAndEmptyProductCode(int id, ProductSearchTypes productSearchType, int emptyProductCodeId);
    /// <summary>
    /// Takes a regex pattern alongside the name, unlike the plain GetByName lookup.
    /// </summary>
    ProductCode GetByNameUsingRegex(string productCodeName, string regexPattern, ProductSearchTypes productSearchType);
    ProductCode GetByName(string productCodeName, ProductSearchTypes productSearchType);
    ProductCode GetByNameForProductCodeGeneration(string productCodeName, ProductSearchTypes productSearchType);
    ProductCode GetByNameForEmptyProductCode(string productCodeName, ProductSearchTypes productSearchType, int emptyProductCodeId);
    IEnumerable<ProductCode> GetMany(ProductSearchTypes searchType,
        int? emptyProductCodeIdFilter = null, int? assetFamilyId = null, int? assetFamilyCollectionId = null, IEnumerable<int> limitToIds = null, int? currentActionId = null);

    IEnumerable<ProductCode> SearchProductCodes(string input, ProductSearchTypes searchType,
        int? emptyProductCodeId = null, int? assetFamilyId = null, int? assetFamilyCollectionId = null, IEnumerable<int> limitToIds = null, int? currentActionId = null);

    /// <summary>
    /// Starts from an empty product code object rather than its id, unlike GetFullForEmpty, and
    /// narrows by asset family and mobile action id.
    /// </summary>
    IEnumerable<ProductCode> GetFullProductCodesFor(ProductCode emptyProductCode, int? assetFamilyId = null, int? mobileActionId = null);
}
