/*
 * Gathers three kinds of product code into one list of Product objects. GetProductCodes asks each
 * repository only when its id list is non-null and non-empty. It wraps every returned row in a
 * Product and appends the groups in a fixed order: plain product codes, then hard goods, then
 * services. The facade keeps no state between calls beyond the three repositories it is given.
 */
using SQLite;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.Data.Repositories;

public class AllTypesProductCodeRepositoryFacade : IAllTypesProductCodeRepositoryFacade
{
    private readonly ProductCodeRepository productCodeRepository;
    private readonly HardGoodProductCodeRepository hardGoodProductCodeRepository;
    private readonly ServiceProductCodeRepository serviceProductCodeRepository;
    
    public AllTypesProductCodeRepositoryFacade(ProductCodeRepository productCodeRepository, HardGoodProductCodeRepository hardGoodProductCodeRepository, 
        ServiceProductCodeRepository serviceProductCodeRepository)
    {
        this.productCodeRepository = productCodeRepository;
        this.hardGoodProductCodeRepository = hardGoodProductCodeRepository;
        this.serviceProductCodeRepository = serviceProductCodeRepository;
    }
    
    public List<Product> GetProductCodes(IEnumerable<int> productCodeIds, IEnumerable<int> hardGoodProductCodeIds, IEnumerable<int> serviceProductCodeIds, bool includeEmpty)
    {
        var products = new List<Product>(); 

        // Any() enumerates the ids once here, and the repository may enumerate them again, so a
        // lazily computed sequence is evaluated twice.
        if(productCodeIds != null && productCodeIds.Any())
        {
            // includeEmpty only widens the plain product-code search, to AllProductCodes instead
            // of FullProductCodes. It has no effect on the hard-good or service lookups.
            var searchType = includeEmpty ? ProductSearchTypes.AllProductCodes : ProductSearchTypes.FullProductCodes;
            // The ?. operator turns a null result from the repository into a null argument for
            // AddRangeSafe, instead of throwing at Select.
            products.AddRangeSafe(productCodeRepository.GetMany(
                searchType: searchType,
                limitToIds: productCodeIds)?.Select(p => new Product(p)));
        }

        if (hardGoodProductCodeIds != null && hardGoodProductCodeIds.Any())
        {
            var hardGoodProductCodes = hardGoodProductCodeRepository.Search(hardGoodProductCodeIds);
            products.AddRangeSafe(hardGoodProductCodes?.Select(p => new Product(p)));
        }

        if (serviceProductCodeIds != null && serviceProductCodeIds.Any())
        {
            var serviceProductCodes = serviceProductCodeRepository.Search(serviceProductCodeIds);
            products.AddRangeSafe(serviceProductCodes?.Select(p => new Product(p)));
        }

        return products;
    }
}
