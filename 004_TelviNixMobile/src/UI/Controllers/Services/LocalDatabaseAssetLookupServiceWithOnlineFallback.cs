/*
 * Combines offline and online asset lookup with a fixed order of fallbacks. A pre-lookup validator
 * can reject the input before any search. Otherwise the local database is tried, and its result is
 * returned only when FoundAsset is true. If that misses and online lookup is enabled and the
 * device is online, OnlineAssetLookupService is asked. If both miss, an entry is built from the
 * input when online lookup is disabled or unknown assets are allowed; otherwise an error result is
 * returned.
 */
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services.OnlineAssetLookupStrategies;
using TelviNix.Mobile.UI.Controllers.Services.Validators;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Actions;
using static TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.UI.Controllers.Services;

public class LocalDatabaseAssetLookupServiceWithOnlineFallback : IAssetLookupService
{
    private readonly AssetsEntryOptions assetEntryOptions;
    private readonly IOnlineAssetLookupStrategy onlineLookupStrategy;
    private readonly IPreLookupValidator preLookupValidator;
    private readonly OnlineAssetLookupService onlineAssetLookupService;
    private readonly LocalDatabaseAssetLookupService localDatabaseAssetLookupService;
    private readonly INetworkStatusProvider networkStatusProvider;
    private readonly AssetNoteRepository assetNoteRepository;

    public LocalDatabaseAssetLookupServiceWithOnlineFallback(
        IAdapter adapter,
        AssetsEntryOptions assetEntryOptions,
        IOnlineAssetLookupStrategy onlineLookupStrategy,
        IPreLookupValidator preLookupValidator
    )
    {
        this.assetEntryOptions = assetEntryOptions;
        this.onlineLookupStrategy = onlineLookupStrategy;
        this.preLookupValidator = preLookupValidator;
        // The online service receives RequireAssetToBeFound. The local service gets no direction
        // evaluator, so its ship flag is the caller's.
        onlineAssetLookupService = new OnlineAssetLookupService(adapter, onlineLookupStrategy, assetEntryOptions.RequireAssetToBeFound);
        localDatabaseAssetLookupService = new LocalDatabaseAssetLookupService(adapter);
        networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
        assetNoteRepository = IoC.Resolve<AssetNoteRepository>();
    }

    /// <summary>
    /// Delegates to the online service. The local service's own flag, which is always true, is not
    /// consulted.
    /// </summary>
    public bool IsOnlineLookupDisabled => onlineAssetLookupService.IsOnlineLookupDisabled;

    private bool AllowUnknownAssets => !assetEntryOptions.RequireAssetToBeFound;

    public bool CanPerformOnlineLookup => !IsOnlineLookupDisabled;

    public async Task<ItemEntryResult> LookupAsset(
        int? assetId,
        Tag tag,
        string serialNumber,
        IAction action,
        AssetEntry lastAsset,
        bool returnsOnly = false,
        IBarcodeScanner barcodeScanner = null,
        bool includeContainerChildren = false,
        bool isShip = false,
        bool notifyUser = true
    )
    {
        if (preLookupValidator.ShouldSkipLookupFor(action, tag, serialNumber))
        {
            return new ItemEntryResult(preLookupValidator.SkipLookupMessage, false);
        }

        var lookupResult = await PerformLocalLookup(assetId, tag, serialNumber, action, lastAsset, returnsOnly, includeContainerChildren, isShip);
        if (lookupResult != null)
        {
            return lookupResult;
        }

        if (CanPerformOnlineLookup && networkStatusProvider.IsOnline)
        {
            // The online lookup searches only by tag and serial: asset id and last asset are
            // passed as null and returnsOnly as false.
            lookupResult = await onlineAssetLookupService.LookupAsset(null, tag, serialNumber, action, null, false, barcodeScanner, includeContainerChildren, isShip, notifyUser);
        }

        if (lookupResult != null)
        {
            return lookupResult;
        }

        // For example, with RequireAssetToBeFound true and online lookup enabled but the device
        // offline, this branch is skipped and the error below is returned.
        if (IsOnlineLookupDisabled || AllowUnknownAssets)
        {
            return ItemEntryResult.FromInput(tag, serialNumber, isShip, assetNoteRepository);
        }

        // The message depends on whether the strategy says online lookup is required.
        return new ItemEntryResult(
            onlineLookupStrategy.OnlineLookupRequired
                ? UnableToAddAssetOffline
                : AssetLookupAsseNotFoundRequiredAssetMessage,
            false
        );
    }

    private async Task<ItemEntryResult> PerformLocalLookup(
        int? assetId,
        Tag tag,
        string serialNumber,
        IAction action,
        AssetEntry lastAsset,
        bool returnsOnly,
        bool fetchContainerChildren,
        bool isShip)
    {
        var localResult = await localDatabaseAssetLookupService.LookupAsset(
            assetId,
            tag,
            serialNumber,
            action,
            lastAsset,
            returnsOnly,
            fetchContainerChildren: fetchContainerChildren,
            isShip: isShip
        );

        // Any result without FoundAsset true, including a null one, becomes null so the caller
        // moves on to the online lookup.
        return localResult?.FoundAsset == true ? localResult : null;
    }
}
