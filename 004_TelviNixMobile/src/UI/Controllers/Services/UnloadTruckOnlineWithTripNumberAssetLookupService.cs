/*
 * Resolves a tag to one asset for truck unloading, running the unload search while a progress
 * indicator is shown. A start sound plays, plus a vibration when the preference allows it. The
 * outcome is an error message or a fresh AssetEntry, and the caller's start and completion hooks
 * bracket the work.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;


namespace TelviNix.Mobile.UI.Controllers.Services
{
    public class UnloadTruckOnlineWithTripNumberAssetLookupService : IAssetLookupService
    {
        private readonly IAdapter adapter;
        private readonly AssetsService assetsService;
        private readonly ProductCodeRepository productCodeRepository;
        private readonly IPreferencesManager preferencesManager;
        private readonly IVibrationProvider vibrationProvider;


        public UnloadTruckOnlineWithTripNumberAssetLookupService(IAdapter adapter)
        {
            this.adapter = adapter;

            assetsService = IoC.Resolve<AssetsService>();
            productCodeRepository = IoC.Resolve<ProductCodeRepository>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            vibrationProvider = IoC.Resolve<IVibrationProvider>();
        }

        /// <summary>
        /// The awaited value is what ShowProgressIndicatorFor returns for the lambda, which builds
        /// its result in one of the three branches below.
        /// </summary>
        public async Task<AssetEntryResult> LookupAsset(int? assetId, Tag tag, string serialNumber, AssetEntry lastAsset, bool returnsOnly = false, Action onLookupStart = null, Action onLookupComplete = null)
        {
            var result = await adapter.ShowProgressIndicatorFor(
                async () =>
                {
                    try
                    {
                        // Called first, before any feedback. The matching completion hook sits in
                        // finally, so it runs on every exit, including an exception from the
                        // search.
                        if (onLookupStart != null)
                            onLookupStart();

                        adapter.PlaySound(Sound.LookupStarted);

                        // Vibration depends on the user preference read at each lookup; the sound
                        // plays regardless.
                        if (preferencesManager.VibrationEnabled)
                        {
                            vibrationProvider.ShortVibrate();
                        }

                        // With no tag, null is passed as the search value.
                        var res = await assetsService.SearchByTagForTruckUnload(tag?.Value);

                        // Invalid or empty results surface the service's message, falling back to
                        // the generic unable-to-add text.
                        if (res.IsInvalid || res.Data == null || res.Data.Count == 0)
                        {
                            return new AssetEntryResult(res.ErrorMsg ?? LocalizableStrings.UnableToAddAsset);
                        }
                        else if (res.Data.Count > 1)
                        {
                            // More than one asset for the tag is treated as an error rather than
                            // picking one.
                            return new AssetEntryResult(LocalizableStrings.AssetLookupMoreThanOneAssetFoundMessage);
                        }
                        else
                        {
                            var asset = res.Data.Single();

                            // Exactly one hit becomes a scanned entry with its product code and a
                            // UTC entry time.
                            return new AssetEntryResult(new AssetEntry
                            {
                                AssetId = asset.TId,
                                Tag = new Tag
                                    {
                                        Value = asset.Tag,
                                        EntryMethod = EntryMethod.Scanned,
                                    },
                                SerialNumber = asset.SerialNumber,
                                ProductCode = GetAssetProductCode(asset),
                                EnteredAt = DateTime.UtcNow,
                            });
                        }
                    }
                    finally
                    {
                        if (onLookupComplete != null)
                            onLookupComplete();
                    }

                });

            return result;
        }

        private ProductCode GetAssetProductCode(AssetSearchResult asset)
        {
            // Guards the repository call, so a null asset gives a null product code.
            if (asset == null)
                return null;

            return productCodeRepository.Get(asset.ProductCodeId);
        }
    }
}
