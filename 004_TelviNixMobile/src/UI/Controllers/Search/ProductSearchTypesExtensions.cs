/*
 * Reports whether a ProductSearchTypes value includes any of six asset product-code kinds.
 */
namespace TelviNix.Mobile.UI.Controllers.Search
{
    public static class ProductSearchTypesExtensions
    {
        public static bool HasAssetProductCodes(this ProductSearchTypes searchType)
        {
            // HasFlag is true when all bits of that flag are set, so values that also carry other
            // flags still return true.
            return searchType.HasFlag(ProductSearchTypes.AllProductCodes) || searchType.HasFlag(ProductSearchTypes.ActiveProductCodes) || searchType.HasFlag(ProductSearchTypes.FullProductCodes) || searchType.HasFlag(ProductSearchTypes.ContainerProductCodes) ||
                   searchType.HasFlag(ProductSearchTypes.BulkProductCodes) || searchType.HasFlag(ProductSearchTypes.InitializableProductCodes);
        }
    }
}
