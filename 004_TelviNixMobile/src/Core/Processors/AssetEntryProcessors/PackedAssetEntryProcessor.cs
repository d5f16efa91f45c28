/*
 * Checks each entry added to a pack against the pack's asset family and, when configured,
 * reclassifies mismatching empty assets. Both config flags must be on; otherwise every entry is
 * accepted. A matching family is accepted unchanged, an empty asset gets a generated empty product
 * code, and a full asset is rejected with an error naming the ready-for-use state. It also
 * requests single-scan RFID acceptance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.ProductCodeGeneration;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;


namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors
{
    public class PackedAssetEntryProcessor : IAssetEntryProcessor
    {
        readonly AssetFamilyRepository assetFamilyRepository;
        readonly DeviceConfig deviceConfig;
        readonly EmptyProductCodeGenerator emptyProductCodeGenerator;

        public PackedAssetEntryProcessor()
        {
            assetFamilyRepository = IoC.Resolve<AssetFamilyRepository>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            emptyProductCodeGenerator = IoC.Resolve<EmptyProductCodeGenerator>();
        }

        public RfidScanAcceptance? AcceptRfidScansOverride => RfidScanAcceptance.SingleScanOnly;

        /// <summary>
        /// Assumes the app's current action is the pack being built; read on each access.
        /// </summary>
        static PackAction PackAction => AppData.CurrentAction.CastAs<PackAction>();

        public async Task<bool> ProcessAsync(AssetEntryProcessorParameters parameters)
        {
            return await ProcessAsync(parameters.Adapter, parameters.ItemEntryResult);
        }

        async Task<bool> ProcessAsync(IAdapter adapter, ItemEntryResult itemEntryResult)
        {
            if (!ShouldReclassifyAddedAssetsWhenNotInPacksAssetFamily)
                return true;

            return await ReclassifyAddedAssetIfNecessary(adapter, itemEntryResult.Asset);
        }

        bool ShouldReclassifyAddedAssetsWhenNotInPacksAssetFamily =>
            deviceConfig.ReclassifyAddedAssetsWhenNotInPacksAssetFamily
            && deviceConfig.GenerateEmptyProductCodeUsingAssetFamily;

        async Task<bool> ReclassifyAddedAssetIfNecessary(IAdapter adapter, AssetEntry assetEntry)
        {
            // Order matters: a matching family short-circuits before the use state is examined, so
            // full assets of the right family are never rejected.
            if (PackedAssetFamilyMatchesPacksAssetFamily(assetEntry))
                return true;

            if (IsEmpty(assetEntry))
            {
                if (!await UpdatePackedAssetProductCodeWithPackAssetsEmptyProductCode(adapter, assetEntry))
                    return false;
            }
            else
            {
                var requiredState = UseStateMap.Value[UseStates.ReadyForUse.ToInt()].Name;
                var message = LocalizableStrings.FullAssetsMustBeInSameAssetFamilyAsPack.FormatUsing(requiredState);

                await adapter.ShowErrorMessageAsync(message, LocalizableStrings.InvalidEntry);
                return false;
            }

            return true;
        }

        bool PackedAssetFamilyMatchesPacksAssetFamily(AssetEntry assetEntry)
        {
            // With no product code the family cannot match, so the entry goes on to
            // reclassification.
            if (assetEntry?.ProductCode is null)
                return false;

            var packAssetFamily = PackAction.AssetFamily ??
                                  assetFamilyRepository.GetByProductCode(PackAction.PrimaryAsset.ProductCode)
                                      .FirstOrDefault();
            var packedAssetFamilyId = assetFamilyRepository.GetByProductCode(assetEntry.ProductCode)?.FirstOrDefault()
                ?.Id;

            // Comparing ids means two nulls match: if the pack has no family and the asset's
            // product code maps to none, the entry is accepted as is.
            return packAssetFamily?.Id == packedAssetFamilyId;
        }

        static bool IsEmpty(AssetEntry assetEntry)
        {
            // An entry with no use state counts as empty and will be reclassified.
            return assetEntry.UseStateId.HasValue ? UseStateMap.Value[assetEntry.UseStateId.Value].IsEmpty : true;
        }

        /// <summary>
        /// Each access builds a new Lazy, so the repository map is loaded again on every read.
        /// </summary>
        static Lazy<IDictionary<int, UseState>> UseStateMap => new Lazy<IDictionary<int, UseState>>(() =>
            IoC.Resolve<UseStateRepository>().GetMap());

        async Task<bool> UpdatePackedAssetProductCodeWithPackAssetsEmptyProductCode(IAdapter adapter,
            AssetEntry assetEntry)
        {
            var (success, productCode, message) = emptyProductCodeGenerator.GenerateEmptyProductCode(PackAction, assetEntry);

            if (success)
            {
                // Only a successful generation changes the product code; on failure the
                // generator's message is appended to the support prompt and the entry is rejected.
                assetEntry.ProductCode = productCode;
                return true;
            }
            
            await adapter.ShowErrorMessageAsync(LocalizableStrings.SendSupportScreenshotMessage + message, LocalizableStrings.SendToSupportTitle);
            return false;
        }
    }
}
