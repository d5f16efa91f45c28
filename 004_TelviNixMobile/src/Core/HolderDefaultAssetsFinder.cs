/*
 * Finds the products a holder has used. When the device is online and a holder id is given,
 * GetDefaultItems asks ClassificationsService for that holder's used product codes while the
 * adapter shows a progress indicator. It then passes the ids of the requested product kinds to the
 * repository facade, which resolves them into products. When the device is offline, the holder id
 * is missing or the service response is invalid, it returns null instead of an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.Core;

public class HolderDefaultAssetsFinder
{
    private readonly IAllTypesProductCodeRepositoryFacade allTypesProductCodeRepositoryFacade;
    private readonly ClassificationsService classificationsService;
    private readonly DeviceConfig deviceConfig;
    private readonly INetworkStatusProvider networkStatusProvider;

    public HolderDefaultAssetsFinder(IAllTypesProductCodeRepositoryFacade allTypesProductCodeRepositoryFacade,
        ClassificationsService classificationsService,
        INetworkStatusProvider networkStatusProvider)
    {
        this.allTypesProductCodeRepositoryFacade = allTypesProductCodeRepositoryFacade;
        this.classificationsService = classificationsService;
        // The device config is resolved from the IoC container when the object is constructed, not
        // passed in like the other dependencies.
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        this.networkStatusProvider = networkStatusProvider;
    }

    public bool IsOffline()
    {
        return networkStatusProvider.IsOffline;
    }

    public async Task<IEnumerable<Product>> GetDefaultItems(int? holderId, IAdapter adapter, ProductSearchTypes productSearchTypes, bool excludeEmptyProductCodes)
    {
        // Returns null in both cases, so callers must handle null as well as an empty result.
        if (IsOffline() || !holderId.HasValue)
        {
            return null;
        }

        return await adapter.ShowProgressIndicatorFor(async () =>
        {
            var productCodes = await classificationsService.GetUsedProductCodesByHolder(holderId.Value, excludeEmptyProductCodes);
            if (productCodes.IsInvalid)
            {
                return null;
            }

            var usedProductCodes = productCodes?.Data;

            // Each id list is passed only when its flag is set in productSearchTypes; otherwise
            // null is passed for that kind. The last argument is the inverse of
            // excludeEmptyProductCodes.
            return allTypesProductCodeRepositoryFacade.GetProductCodes(
                productSearchTypes.HasAssetProductCodes() ? usedProductCodes.ProductCodes.Select(p => p.TId) : null,
                productSearchTypes.HasFlag(ProductSearchTypes.HardGoods) ? usedProductCodes.HardGoodProductCodes.Select(p => p.TId) : null,
                productSearchTypes.HasFlag(ProductSearchTypes.ServiceProductCodes) ? usedProductCodes.ServiceProductCodes.Select(p => p.TId) : null,
                !excludeEmptyProductCodes);
        });
    }
}
