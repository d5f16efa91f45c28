/*
 * Fetches products for product, hard-good and service code id sets into one list, with an
 * includeEmpty switch.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories;

public interface IAllTypesProductCodeRepositoryFacade
{
    List<Product> GetProductCodes(IEnumerable<int> productCodeIds, IEnumerable<int> hardGoodProductCodeIds,
        IEnumerable<int> serviceProductCodeIds, bool includeEmpty);
}
