/*
 * Looks up one asset by tag for truck loading while the adapter shows a progress indicator. It
 * gives a sound and optional vibration as feedback, then turns the search result into either an
 * error message or a new AssetEntry. Caller hooks run around the lookup, and the completion hook
 * is guaranteed through finally.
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
    public class LoadTruckAssetLookupService : IAssetLookupService
    {
        private readonly IAdapter adapter;
        private readonly AssetsService assetsService;
        private readonly ProductCodeRepository productCodeRepository;
        private readonly IPreferencesManager preferencesManager;
        private readonly IVibrationProvider vibrationProvider;


        public LoadTruckAssetLookupService(IAdapter adapter)
        {
            this.adapter = adapter;

            assetsService = IoC.Resolve<AssetsService>();
            productCodeRepository = IoC.Resolve<ProductCodeRepository>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            vibrationProvider = IoC.Resolve<IVibrationProvider>();
        }

        /// <summary>
        /// Returns whatever ShowProgressIndicatorFor yields for the inner lambda, which builds an
        /// AssetEntryResult in one of three branches.
        /// </summary>
        public async Task<AssetEntryResult> LookupAsset(int? assetId, Tag tag, string serialNumber, AssetEntry lastAsset, bool returnsOnly = false, Action onLookupStart = null, Action onLookupComplete = null)
        {
            var result = await adapter.ShowProgressIndicatorFor(
                async () =>
                {
                    try
                    {
                        // The start hook runs before the sound and vibration. onLookupComplete
                        // sits in the finally block, so it fires even when the search throws or a
                        // branch returns.
                        if (onLookupStart != null)
                            onLookupStart();

                        adapter.PlaySound(Sound.LookupStarted);

                        if (preferencesManager.VibrationEnabled)
                        {
                            vibrationProvider.ShortVibrate();
                        }

                        // A null tag sends a null value to the search.
                        var res = await assetsService.SearchByTagForTruckLoad(tag?.Value);

                        // An invalid response or no match gives the service's message, or the
                        // generic unable-to-add text when that message is null.
                        if (res.IsInvalid || res.Data == null || res.Data.Count == 0)
                        {
                            return new AssetEntryResult(res.ErrorMsg ?? LocalizableStrings.UnableToAddAsset);
                        }
                        else if (res.Data.Count > 1)
                        {
                            // Several matches cannot be told apart by tag, so no entry is built.
                            return new AssetEntryResult(LocalizableStrings.AssetLookupMoreThanOneAssetFoundMessage);
                        }
                        else
                        {
                            var asset = res.Data.Single();

                            // The single match becomes an entry marked as scanned and stamped with
                            // the current UTC time, with its product code read from the local
                            // repository.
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
            // A null asset yields no product code instead of a repository lookup.
            if (asset == null)
                return null;

            return productCodeRepository.Get(asset.ProductCodeId);
        }
    }
}
