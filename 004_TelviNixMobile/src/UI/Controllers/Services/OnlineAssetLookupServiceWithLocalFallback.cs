/*
 * Looks up an asset through a chain of sources. A validator can skip the lookup first. Then an
 * online lookup runs when it is enabled and the device is online. Next comes a local database
 * lookup when the strategy allows it. Last, it either builds an entry from the raw input or
 * returns a not-found error. The constructor builds both inner lookup services over the same
 * adapter and direction evaluator. The RequireAssetToBeFound option feeds the online service and
 * also decides whether unknown assets are accepted.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services.OnlineAssetLookupStrategies;
using TelviNix.Mobile.UI.Controllers.Services.Validators;

namespace TelviNix.Mobile.UI.Controllers.Services
{
    public class OnlineAssetLookupServiceWithLocalFallback : IAssetLookupService
    {
        private readonly AssetsEntryOptions _assetEntryOptions;
        /// <summary>
        /// Besides driving the online lookup, the strategy decides whether a local lookup is
        /// allowed and which not-found message is used.
        /// </summary>
        private readonly IOnlineAssetLookupStrategy _onlineLookupStrategy;
        private readonly IPreLookupValidator _preLookupValidator;
        private readonly OnlineAssetLookupService _onlineAssetLookupService;
        private readonly LocalDatabaseAssetLookupService _localDatabaseLookupService;
        private readonly INetworkStatusProvider _networkStatusProvider;
        private readonly AssetNoteRepository _assetNoteRepository;

        /// <summary>
        /// Throws InvalidOperationException when the strategy or validator is null. The options are
        /// read below, so a null value there throws NullReferenceException.
        /// </summary>
        public OnlineAssetLookupServiceWithLocalFallback(
            IAdapter adapter,
            AssetsEntryOptions assetEntryOptions,
            IOnlineAssetLookupStrategy onlineLookupStrategy,
            IPreLookupValidator preLookupValidator,
            PaperlessDeliveryAssetDirectionEvaluator assetDirectionEvaluator = null)
        {
            _assetEntryOptions = assetEntryOptions;

            _onlineLookupStrategy = onlineLookupStrategy ?? throw new System.InvalidOperationException("An asset lookup strategy is required");
            _preLookupValidator = preLookupValidator ?? throw new System.InvalidOperationException("A pre-lookup tag validator is required");
           
            // These come from the IoC container during construction, so the container must already
            // have them registered.
            _networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
            _assetNoteRepository = IoC.Resolve<AssetNoteRepository>();

            _onlineAssetLookupService = new OnlineAssetLookupService(adapter, _onlineLookupStrategy, assetEntryOptions.RequireAssetToBeFound, assetDirectionEvaluator);
            _localDatabaseLookupService = new LocalDatabaseAssetLookupService(adapter, assetDirectionEvaluator);
        }

        private bool AllowUnknownAssets => !this._assetEntryOptions.RequireAssetToBeFound;

        public bool CanPerformOnlineLookup => !IsOnlineLookupDisabled;

        /// <summary>
        /// Defined by the inner online service, so both properties here follow its state.
        /// </summary>
        public bool IsOnlineLookupDisabled => _onlineAssetLookupService.IsOnlineLookupDisabled;

        /// <summary>
        /// Example: online is enabled and the device is online, but the online lookup finds nothing
        /// and reports no error. The local lookup also misses, online lookup is not disabled, and
        /// unknown assets are not allowed, so the caller gets the not-found error.
        /// </summary>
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
            bool notifyUser = true)
        {
            if (_preLookupValidator.ShouldSkipLookupFor(action, tag, serialNumber))
            {
                return new ItemEntryResult(_preLookupValidator.SkipLookupMessage, false);
            }

            // When the network is offline, the online step is skipped without any error.
            if (this.CanPerformOnlineLookup && _networkStatusProvider.IsOnline)
            {
                ItemEntryResult onlineLookupResult = await PerformOnlineLookup(tag, serialNumber, action, barcodeScanner, includeContainerChildren, isShip, notifyUser);

                // A null result or a plain miss falls through to the local lookup. A result with
                // an error is returned as is, so the local lookup cannot hide it.
                if (onlineLookupResult != null && (onlineLookupResult.FoundAsset || onlineLookupResult.HasError))
                {
                    return onlineLookupResult;
                }
            }

            if (_onlineLookupStrategy.CanPerformLocalLookup())
            {
                var localLookupResult = await PerformLocalLookup(assetId, tag, serialNumber, action, lastAsset, returnsOnly, includeContainerChildren, isShip);

                // A local miss is still returned when unknown assets are allowed or online lookup
                // is disabled. Because of that, the input-based fallback below is reached only
                // when the strategy rules out a local lookup.
                if (localLookupResult.FoundAsset || this.IsOnlineLookupDisabled || this.AllowUnknownAssets)
                {
                    return localLookupResult;
                }
            }

            if (this.IsOnlineLookupDisabled || this.AllowUnknownAssets)
            {
                // Builds the entry from the scanned tag or serial number with no matching stored
                // asset.
                return ItemEntryResult.FromInput(tag, serialNumber, isShip, _assetNoteRepository);
            }

            string notFoundErrorMessage;
            // The offline message is chosen when the strategy requires an online lookup, even if
            // the failure came from the online attempt itself.
            if(_onlineLookupStrategy.OnlineLookupRequired)
            {
                notFoundErrorMessage = LocalizableStrings.UnableToAddAssetOffline;
            }
            else
            {
                notFoundErrorMessage = LocalizableStrings.AssetLookupAsseNotFoundRequiredAssetMessage;
            }

            return new ItemEntryResult(notFoundErrorMessage, false);
        }

        private async Task<ItemEntryResult> PerformOnlineLookup(Tag tag, string serialNumber, IAction action, IBarcodeScanner barcodeScanner, bool includeContainerChildren, bool isShip, bool notifyUser)
        {
            // The caller's asset Id, last asset and returns-only flag are not passed online. Null
            // or false is sent in their place.
            return await _onlineAssetLookupService.LookupAsset(null, tag, serialNumber, action, null, false, barcodeScanner, includeContainerChildren, isShip, notifyUser);
        }

        private async Task<ItemEntryResult> PerformLocalLookup(int? assetId, Tag tag, string serialNumber, IAction action, AssetEntry lastAsset, bool returnsOnly, bool fetchContainerChildren, bool isShip)
        {
            // The local lookup gets no barcode scanner and always notifies the user, whatever
            // notifyUser the caller passed.
            return await _localDatabaseLookupService.LookupAsset(assetId, tag, serialNumber, action, lastAsset, returnsOnly, null, fetchContainerChildren, isShip, true);
        }
    }
}
