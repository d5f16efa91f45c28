/*
 * Merges three kinds of product codes (general, hard-good and service) into one Product list for a
 * search screen, choosing which repositories to query from the flags in productSearchType. Search,
 * the count and the default list each check the same three flag properties, so a kind left
 * unflagged contributes nothing and its repository is not called. The asset-family, empty-code,
 * id-limit and action filters reach only the general product code repository. Search ranks display
 * names that begin with the filter first and orders the rest by substring and secondary-term
 * matches, invoking the caller's checkpoint between stages. GetById picks a single repository from
 * the search type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.Data.DataSources
{
    public class ProductSearchDataSource : ISearchDataSource<Product>
    {
        private readonly ProductCodeRepository productCodeRepository;
        private readonly HardGoodProductCodeRepository hardGoodProductCodeRepository;
        private readonly ServiceProductCodeRepository serviceProductCodeRepository;
        private readonly ProductSearchTypes productSearchType;
        /// <summary>
        /// This field and the three below are passed unchanged to every general product code query;
        /// they have no effect on hard-good or service lookups.
        /// </summary>
        private readonly int? emptyProductCodeId;
        private readonly int? assetFamilyId;
        private readonly int? assetFamilyCollectionId;
        private readonly IEnumerable<int> limitToProductCodeIds;
        private readonly int? currentActionId;

        public ProductSearchDataSource(ProductSearchTypes productSearchType, int? emptyProductCodeIdFilter, int? assetFamilyIdFilter, int? assetFamilyCollectionIdFilter, IEnumerable<int> limitToProductCodeIds, int? currentActionId)
        {
            this.productSearchType = productSearchType;
            emptyProductCodeId = emptyProductCodeIdFilter;
            assetFamilyId = assetFamilyIdFilter;
            assetFamilyCollectionId = assetFamilyCollectionIdFilter;
            this.limitToProductCodeIds = limitToProductCodeIds;
            this.currentActionId = currentActionId;

            // The three repositories are resolved once, when the instance is built, and reused by
            // every call.
            productCodeRepository = IoC.Resolve<ProductCodeRepository>();
            hardGoodProductCodeRepository = IoC.Resolve<HardGoodProductCodeRepository>();
            serviceProductCodeRepository = IoC.Resolve<ServiceProductCodeRepository>();
        }

        /// <summary>
        /// Completes at once with the default value; the adapter is not used.
        /// </summary>
        public async Task<Product> Initialize(IAdapter adapter)
        {
            return await Task.FromResult(default(Product));
        }

        public IList<Product> Search(string filter, Action cancellationCheckpoint = null)
        {
            // This sequence is left unmaterialized, so the two ranking passes below each enumerate
            // it and Select builds fresh Product wrappers every time.
            var productCodes = !SearchProductCodes
                ? Enumerable.Empty<Product>()
                : productCodeRepository.SearchProductCodes(filter, productSearchType, emptyProductCodeId, assetFamilyId, assetFamilyCollectionId, limitToProductCodeIds, currentActionId).Select(p => new Product(p));
            cancellationCheckpoint?.Invoke();


            // ToList wraps the hard goods once, so both ranking passes share the same Product
            // objects.
            var hardGoodProductCodes = SearchHardGoodProductCodes
                ? hardGoodProductCodeRepository.SearchHardGoodProductCodes(filter).Select(hg => new Product(hg)).ToList()
                : Enumerable.Empty<Product>();
            cancellationCheckpoint?.Invoke();

            var serviceProductCodes = !SearchServiceProductCodes
                ? Enumerable.Empty<Product>()
                : serviceProductCodeRepository.SearchServiceProductCodes(filter).Select(pc => new Product(pc)).ToList();
            // The concatenation below is ordered general codes, hard goods, then service codes
            // before sorting; OrderBy is stable, so equal keys keep that order.
            cancellationCheckpoint?.Invoke();

            // prioritize items that start with the
            // filter first, then alphabetical.
            var first = productCodes.Concat(hardGoodProductCodes)
                                    .Concat(serviceProductCodes)
                                    .Where(p => p.DisplayName.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                                    .OrderByDescending(p => p.DisplayName.Equals(filter, StringComparison.CurrentCultureIgnoreCase))
                                    .ThenBy(p => p.DisplayName.ToLower())
                                    .ToList();

            cancellationCheckpoint?.Invoke();

            var filterLower = filter.ToLower();
            // Entries not beginning with the filter are ordered by: name contains filter, any
            // secondary term begins with filter, any secondary term contains filter, then
            // lowercased name. Example with filter "pu": Air pump (contains) comes before Valve
            // with term Pull, which precedes Hose with term Spud, then the remainder
            // alphabetically.
            var second = productCodes.Concat(hardGoodProductCodes)
                                     .Concat(serviceProductCodes)
                                     .Where(p => !p.DisplayName.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase))
                                     .OrderByDescending(p => p.DisplayName.ToLower().Contains(filterLower))
                                     .ThenByDescending(p => p.SecondarySearchTerms.Any(t => t.StartsWith(filter, StringComparison.CurrentCultureIgnoreCase)))
                                     .ThenByDescending(p => p.SecondarySearchTerms.Any(t => t.ToLower().Contains(filterLower)))
                                     .ThenBy(p => p.DisplayName.ToLower());

            var sorted = first.Concat(second).ToList();

            cancellationCheckpoint?.Invoke();

            return sorted;
        }

        /// <summary>
        /// Uses non-short-circuit | so all six HasFlag tests run; the result is true when any one
        /// of these flags is present.
        /// </summary>
        private bool SearchProductCodes => productSearchType.HasFlag(ProductSearchTypes.AllProductCodes) |
                                           productSearchType.HasFlag(ProductSearchTypes.ActiveProductCodes) |
                                           productSearchType.HasFlag(ProductSearchTypes.BulkProductCodes) |
                                           productSearchType.HasFlag(ProductSearchTypes.ContainerProductCodes) |
                                           productSearchType.HasFlag(ProductSearchTypes.FullProductCodes) |
                                           productSearchType.HasFlag(ProductSearchTypes.InitializableProductCodes);

        private bool SearchHardGoodProductCodes => productSearchType.HasFlag(ProductSearchTypes.HardGoods);

        private bool SearchServiceProductCodes => productSearchType.HasFlag(ProductSearchTypes.ServiceProductCodes);

        /// <summary>
        /// Sums the counts of the flagged kinds; hard-good and service counts take no filter
        /// arguments, so they cover those whole repositories.
        /// </summary>
        public int TotalItemsAvailable()
        {
            var productCodeCount = SearchProductCodes ? productCodeRepository.CountProductCodes(productSearchType, emptyProductCodeId, assetFamilyId, assetFamilyCollectionId, limitToProductCodeIds, currentActionId) : 0;
            var hardGoodsCount = SearchHardGoodProductCodes ? hardGoodProductCodeRepository.CountHardGoodProductCodes() : 0;
            var serviceProductCodesCount = SearchServiceProductCodes ? serviceProductCodeRepository.CountServiceProductCodes() : 0;
            return productCodeCount + hardGoodsCount + serviceProductCodesCount;
        }

        /// <summary>
        /// The default list is purely alphabetical by lowercased display name, with no exact or
        /// prefix priority.
        /// </summary>
        public IList<Product> GetDefaultItems()
        {
            var productCodes = GetDefaultProductCodes();
            var hardGoodProductCodes = GetDefaultHardGoodProductCodes();
            var serviceProductCodes = GetDefaultServiceProductCodes();

            return productCodes.Concat(hardGoodProductCodes)
                               .Concat(serviceProductCodes)
                               .OrderBy(pc => pc.DisplayName.ToLower())
                               .ToList();
        }

        private IEnumerable<Product> GetDefaultProductCodes()
        {
            return !SearchProductCodes
                ? Enumerable.Empty<Product>()
                : productCodeRepository.GetMany(productSearchType, emptyProductCodeId, assetFamilyId, assetFamilyCollectionId, limitToProductCodeIds, currentActionId).Select(p => new Product(p));
        }

        private IEnumerable<Product> GetDefaultHardGoodProductCodes()
        {
            return !SearchHardGoodProductCodes
                ? Enumerable.Empty<Product>()
                : hardGoodProductCodeRepository.GetAll().Select(hg => new Product(hg));
        }

        private IEnumerable<Product> GetDefaultServiceProductCodes()
        {
            return !SearchServiceProductCodes
                ? Enumerable.Empty<Product>()
                : serviceProductCodeRepository.GetAll().Select(pc => new Product(pc));
        }

        public Product GetById(int id)
        {
            // Equality rather than HasFlag: this branch is taken only when HardGoods is the sole
            // flag.
            if (productSearchType == ProductSearchTypes.HardGoods)
            {
                return hardGoodProductCodeRepository.Get(id).NullOr(hg => new Product(hg), (Product)null);
            }

            if (productSearchType == ProductSearchTypes.ServiceProductCodes)
            {
                return serviceProductCodeRepository.Get(id).NullOr(spc => new Product(spc), (Product)null);
            }

            // When hard goods or service codes are combined with any other flag, an id is not
            // resolved and null is returned.
            if (productSearchType.HasFlag(ProductSearchTypes.HardGoods) || productSearchType.HasFlag(ProductSearchTypes.ServiceProductCodes))
            {
                return null;
            }

            // Every remaining type is resolved through the general repository with the search type
            // passed along; a found code is wrapped in a Product, otherwise null is returned.
            return productCodeRepository.GetByIdForSearchType(id, productSearchType).NullOr(pc => new Product(pc), default(Product));
        }

        /// <summary>
        /// Lookup by this key always yields null.
        /// </summary>
        public Product GetByMId(string mId) => null;
    }
}
