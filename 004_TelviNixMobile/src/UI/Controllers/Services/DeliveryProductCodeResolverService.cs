using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Services;

/// <summary>
/// The product code a delivery shows and matches an entry under: a return that is not a full
/// return comes back empty, so it is shown under the empty product code of its full code, unless
/// the device skips empty product code switching.
/// </summary>
public class DeliveryProductCodeResolverService
{
    private readonly ProductCodeRepository productCodeRepository;
    private readonly IDeviceConfigManager deviceConfigManager;

    public DeliveryProductCodeResolverService(ProductCodeRepository productCodeRepository, IDeviceConfigManager deviceConfigManager)
    {
        this.productCodeRepository = productCodeRepository;
        this.deviceConfigManager = deviceConfigManager;
    }

    /// <summary>
    /// Null when the entry has no product code; the entry's own code when no empty code applies or
    /// the empty code is not on the device.
    /// </summary>
    public ProductCode GetDisplayProductCodeFor(AssetEntryBase assetEntry)
    {
        var productCode = assetEntry?.ProductCode;

        if (productCode == null || !ShowsEmptyProductCode(assetEntry))
        {
            return productCode;
        }

        return productCodeRepository.Get(productCode.EmptyProductCodeId.Value) ?? productCode;
    }

    public int? GetDisplayProductCodeIdFor(AssetEntryBase assetEntry)
    {
        return GetDisplayProductCodeFor(assetEntry)?.Id;
    }

    private bool ShowsEmptyProductCode(AssetEntryBase assetEntry)
    {
        return assetEntry.IsReturn
            && !assetEntry.IsFullReturn
            && assetEntry.ProductCode.IsFull
            && assetEntry.ProductCode.EmptyProductCodeId.HasValue
            && deviceConfigManager.Current?.SkipAssetEmptyProductCodeSwitching != true;
    }
}
