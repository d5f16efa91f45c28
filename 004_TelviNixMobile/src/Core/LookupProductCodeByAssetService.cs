/*
 * Resolves the product code of an entered asset. Lookup validates the entry and clears any
 * previous error, then LookupAsset checks an in-memory cache before querying the asset search
 * service by tag or by serial number. Sounds and vibrations signal the start of a lookup and its
 * outcome, and failures are reported through options.ErrorMessageAction with a null return. The
 * cache lasts as long as this service instance and gains one entry for each successful service
 * lookup.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Core;

public class LookupProductCodeByAssetService
{
    private readonly IPreferencesManager preferencesManager;
    private readonly IVibrationProvider vibrationProvider;
    private readonly AssetEntryValidator assetEntryValidator;
    private readonly AssetsSearchService assetsSearchService;
    /// <summary>
    /// Holds AssetEntry objects whose ProductCode was filled by an earlier lookup. Entries are
    /// matched with AssetEntry.Equals.
    /// </summary>
    private readonly List<AssetEntry> lookupCache;

    public LookupProductCodeByAssetService(IPreferencesManager preferencesManager,
        IVibrationProvider vibrationProvider,
        AssetEntryValidator assetEntryValidator,
        AssetsSearchService assetsSearchService)
    {
        this.preferencesManager = preferencesManager;
        this.vibrationProvider = vibrationProvider;
        this.assetEntryValidator = assetEntryValidator;
        this.assetsSearchService = assetsSearchService;
        lookupCache = new List<AssetEntry>();
    }

    public async Task<ProductCode> Lookup(ProductCodeLookupOptions options)
    {
        //validate entries or return null
        if (!assetEntryValidator.Validate(options.Asset, null, null, options.ErrorMessageAction))
        {
            return null;
        }

        // Passing null clears an error message left by an earlier attempt before the lookup
        // starts.
        options.ErrorMessageAction(null);

        return await LookupAsset(options);
    }

    private async Task<ProductCode> LookupAsset(ProductCodeLookupOptions options)
    {
        //try cache first
        var found = lookupCache.SingleOrDefault(c => c.Equals(options.Asset));
        // A cache hit plays only the success feedback: no start sound, no progress indicator and
        // no service call.
        if (found?.ProductCode != null)
        {
            NotifyLookupComplete(true, options.EntryMode, options.Adapter);
            return found.ProductCode;
        }

        NotifyLookupStart(options.Adapter);

        var productCode = await LookupProductCodeViaService(options);
        if (productCode == null)
        {
            NotifyLookupComplete(false, options.EntryMode, options.Adapter);
            return null;
        }

        NotifyLookupComplete(true, options.EntryMode, options.Adapter);
        // Sets the product code on the caller's own asset object. That same object is then stored
        // in the cache.
        options.Asset.ProductCode = productCode;

        lookupCache.Add(options.Asset); //store found ProductCode to cache after lookup

        return productCode;
    }

    private async Task<ProductCode> LookupProductCodeViaService(ProductCodeLookupOptions options)
    {
        return await options.Adapter.ShowProgressIndicatorFor(async () =>
        {
            try
            {
                var productCodeName = options.Asset.TagValueOrDefault();

                // A tag value takes precedence over the serial number; the serial is used only
                // when the tag has no value.
                var response = productCodeName.HasValue()
                    ? await assetsSearchService.LookupProductCodeByTag(productCodeName)
                    : await assetsSearchService.LookupProductCodeBySerial(options.Asset.SerialNumber);

                // Checks run in order: invalid response, no matches, several matches, then a match
                // without a positive product code id. Each check reports its own message.
                if (response.IsInvalid)
                {
                    options.ErrorMessageAction(LocalizableStrings.AssetLookupGeneralErrorMessage);
                    return null;
                }

                if (response.Data == null || response.Data.None())
                {
                    options.ErrorMessageAction(LocalizableStrings.AssetLookupAssetNotFoundMessage);
                    return null;
                }

                if (response.Data.Count > 1)
                {
                    options.ErrorMessageAction(LocalizableStrings.AssetLookupMoreThanOneAssetFoundAddByProductCodeMessage);
                    return null;
                }

                var asset = response.Data.First();
                if (asset.ProductCodeId <= 0)
                {
                    options.ErrorMessageAction(LocalizableStrings.AssetLookupUnknownProductCodeMessage);
                    return null;
                }

                // Only the id, name and description are copied from the asset found by the search.
                var returnProduct = new ProductCode
                {
                    Id = asset.ProductCodeId,
                    Name = asset.ProductCode,
                    Description = asset.ProductCodeDescription
                };

                return returnProduct;
            }
            catch
            {
                options.ErrorMessageAction(LocalizableStrings.AssetLookupGeneralErrorMessage);
                return null;
            }
        });
    }

    /// <summary>
    /// The start sound always plays; the short vibration happens only when vibration is enabled.
    /// </summary>
    private void NotifyLookupStart(IAdapter adapter)
    {
        adapter.PlaySound(Sound.LookupStarted);

        if (preferencesManager.VibrationEnabled)
        {
            vibrationProvider.ShortVibrate();
        }
    }

    /// <summary>
    /// On success the sound and vibration depend on the entry mode: Ship plays ScanSuccessReturn with
    /// one vibration, and other modes play ScanSuccess with a double vibration. Failure has its own
    /// sound and vibration. Vibration happens only when it is enabled.
    /// </summary>
    private void NotifyLookupComplete(bool success, ShipReturnMode entryMode, IAdapter adapter)
    {
        adapter.PlaySound(success
            ? entryMode == ShipReturnMode.Ship ? Sound.ScanSuccessReturn : Sound.ScanSuccess
            : Sound.ScanFailed);

        if (preferencesManager.VibrationEnabled.IsFalse())
        {
            return;
        }

        if (success)
        {
            if (entryMode == ShipReturnMode.Ship)
            {
                vibrationProvider.Vibrate();
            }
            else
            {
                vibrationProvider.DoubleVibrate();
            }
        }
        else
        {
            vibrationProvider.VibrateFailure();
        }
    }
}
