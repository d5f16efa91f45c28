/*
 * Turns an entered tag or serial number into an AssetEntryResult. It tries a local database lookup
 * first, then an online search, and falls back to the raw input or an error message. Subclasses
 * decide whether the local step runs and whether an online match is required, and they supply the
 * online call itself. The local step is handled by a LocalDatabaseAssetLookupService built with
 * the same adapter and fallback options. A device setting or a feature toggle can switch off
 * online searching, unless a subclass requires it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.UI.Controllers.Services {
    public abstract class BaseAssetLookupService : IAssetLookupService {
        readonly IAdapter adapter;
        readonly ProductCodeRepository productCodeRepository;
        readonly IPreferencesManager preferencesManager;
        readonly IVibrationProvider vibrationProvider;
        readonly LocalDatabaseAssetLookupService localDatabaseAssetLookupService;
        readonly INetworkStatus networkStatus;
        readonly SettingsRepository settingsRepository;
        readonly DeviceConfig deviceConfig;

        protected abstract bool PerformsLocalLookup { get; }

        protected abstract bool OnlineLookupRequired { get; }

        protected abstract Task<Core.Responses.ApiResponse<System.Collections.Generic.List<AssetSearchResult>>> OnlineLookup(Tag tag, int actionId);

        protected BaseAssetLookupService(IAdapter adapter, AssetsEntryOptions fallbackOptions) {
            this.adapter = adapter;

            productCodeRepository = IoC.Resolve<ProductCodeRepository>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            vibrationProvider = IoC.Resolve<IVibrationProvider>();
            localDatabaseAssetLookupService = new LocalDatabaseAssetLookupService(adapter, fallbackOptions);
            networkStatus = IoC.Resolve<INetworkStatus>();
            settingsRepository = IoC.Resolve<SettingsRepository>();
            // The device configuration is read once here and used later by IsOnlineLookupDisabled.
            deviceConfig = IoC.Resolve<Infrastructure.IDeviceConfigManager>().Current;
        }

        /// <summary>
        /// Checks run in a fixed order: a local hit, then a disabled lookup or empty tag, then
        /// offline state, and only then the network call. Because of this order, an offline device
        /// never starts the progress indicator.
        /// </summary>
        public async Task<AssetEntryResult> LookupAsset(int? assetId, Tag tag, string serialNumber, int actionId, AssetEntry lastAsset, bool returnsOnly = false, IBarcodeScanner barcodeScanner = null) {
            if (PerformsLocalLookup) {
                var localResult = await LocalLookup(assetId, tag, serialNumber, actionId, lastAsset, returnsOnly);

                if (localResult != null)
                    return localResult;
            }

            if (IsOnlineLookupDisabled || tag == null || tag.Value.DoesNotHaveValue()) {
                return AssetEntryResult.FromInput(tag, serialNumber);
            }

            // When the device is offline, a required lookup fails with a message, while an
            // optional one accepts the input as entered.
            if (networkStatus.Offline) {
                if (OnlineLookupRequired)
                    return new AssetEntryResult(LocalizableStrings.UnableToAddAssetOffline);

                return AssetEntryResult.FromInput(tag, serialNumber);
            }

            return await adapter.ShowProgressIndicatorFor(async () => {
                try {
                    // The scanner stays paused for the whole call, and the finally block resumes
                    // it even when OnlineLookup throws.
                    barcodeScanner?.Pause();

                    adapter.PlaySound(Sound.LookupStarted);
                    if (preferencesManager.VibrationEnabled) {
                        vibrationProvider.ShortVibrate();
                    }

                    var assetLookupResult = await OnlineLookup(tag, actionId);

                    // An invalid response reports the server's message, or a general error when
                    // the server gives none.
                    if (assetLookupResult.IsInvalid) {
                        return new AssetEntryResult(assetLookupResult.ErrorMsg ?? LocalizableStrings.AssetLookupGeneralErrorMessage);
                    }

                    // Finding no match is an error only when the lookup is required. Otherwise the
                    // entry goes ahead with the typed tag and serial number.
                    if (assetLookupResult.Data == null || assetLookupResult.Data.Count == 0) {
                        if (OnlineLookupRequired)
                            return new AssetEntryResult(assetLookupResult.ErrorMsg ?? LocalizableStrings.AssetLookupAssetNotFoundMessage);

                        return AssetEntryResult.FromInput(tag, serialNumber);
                    }

                    // Two or more matches are rejected as ambiguous instead of picking one.
                    if (assetLookupResult.Data.Count > 1) {
                        return new AssetEntryResult(LocalizableStrings.AssetLookupMoreThanOneAssetFoundMessage);
                    }

                    var assetResult = assetLookupResult.Data.Single();
                    // The single match becomes an entry marked as scanned and stamped in UTC. Its
                    // product code is fetched from the local repository by id.
                    var result = new AssetEntry {
                        AssetId = assetResult.TId,
                        Tag = new Tag {
                            Value = assetResult.Tag,
                            EntryMethod = EntryMethod.Scanned
                        },
                        SerialNumber = assetResult.SerialNumber,
                        ProductCode = GetAssetProductCode(assetResult),
                        EnteredAt = DateTime.UtcNow
                    };

                    return new AssetEntryResult(result);
                }
                finally {
                    barcodeScanner?.Resume();
                }
            });
        }

        async Task<AssetEntryResult> LocalLookup(int? assetId, Tag tag, string serialNumber, int actionId, AssetEntry lastAsset, bool returnsOnly) {
            var result = await localDatabaseAssetLookupService.LookupAsset(assetId, tag, serialNumber, actionId, lastAsset, returnsOnly);
            // A local result counts only when it carries an asset id. Anything else returns null,
            // so LookupAsset goes on to the online path.
            return result?.Asset?.AssetId == null ? null : result;
        }

        ProductCode GetAssetProductCode(AssetSearchResult asset) {
            return asset == null ? null : productCodeRepository.Get(asset.ProductCodeId);
        }

        /// <summary>
        /// A required lookup is never disabled. Otherwise online lookup needs the device flag on
        /// and the DisableAssetLookup toggle off. For example, with the flag true and the toggle
        /// true this returns true, and LookupAsset returns the input unchecked.
        /// </summary>
        public bool IsOnlineLookupDisabled {
            get {
                if (OnlineLookupRequired)
                    return false;
                if (!deviceConfig.EnableAssetLookupOnTAMobile7)
                    return true;
                return settingsRepository.GetFeatureToggles().DisableAssetLookup;
            }
        }
    }
}
