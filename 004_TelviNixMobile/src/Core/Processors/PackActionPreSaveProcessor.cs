/*
 * Prepares a pack action for saving. CanSave decides whether the save may go ahead, generating an
 * empty product code and assigning a full product code to the pack asset when device settings ask
 * for it. ProcessAction then writes pack-level values onto the pack and its contents. Both paths
 * split the action's assets into the pack asset and the assets inside it through GetAssets, which
 * also copies missing custom info from the selected asset onto the pack asset. Errors are shown
 * through the adapter and become a false result.
 */
using TelviNix.Mobile.Core.ProductCodeGeneration;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Core.Processors;

public class PackActionPreSaveProcessor
{
    private readonly DeviceConfig deviceConfig;
    private readonly EmptyProductCodeGenerator emptyProductCodeGenerator;

    public PackActionPreSaveProcessor(IDeviceConfigManager deviceConfigManager,
        EmptyProductCodeGenerator emptyProductCodeGenerator)
    {
        // The current device config is captured once here and used by every later call.
        deviceConfig = deviceConfigManager.Current;
        this.emptyProductCodeGenerator = emptyProductCodeGenerator;
    }

    public async Task<bool> CanSave(PackAction action, IAdapter adapter)
    {
        // The save is allowed at once when neither product code option is on. Only otherwise is
        // the pack's product code assigned, and that result decides.
        return (deviceConfig.EnableSelectionOfProductCodeInContainerFill ||
                deviceConfig.GenerateEmptyProductCodeUsingAssetFamily) ==
               false ||
               await AssignFullProductCodeToPackIfItContainsFullAssets(action, adapter);
    }

    private async Task<bool> AssignFullProductCodeToPackIfItContainsFullAssets(PackAction action,
        IAdapter adapter)
    {
        var (primaryAsset, containedAssets) = GetAssets(action);
        if (primaryAsset == null)
        {
            // With no pack asset there is nothing to code, so the save is allowed.
            return true;
        }

        var firstContainedAsset = containedAssets.FirstOrDefault();
        // Only the first contained asset is checked. If it is missing or its use state is empty,
        // the pack is treated as empty and no full code is assigned.
        if (IsEmpty(firstContainedAsset))
        {
            return true;
        }

        if (deviceConfig.GenerateEmptyProductCodeUsingAssetFamily)
        {
            // Without an asset family no empty code is generated. A pack already holding a full
            // product code is accepted as is, and any other pack still goes through full code
            // assignment below.
            if (action.AssetFamily == null)
            {
                if (primaryAsset.ProductCode.IsFull)
                {
                    return true;
                }
            }
            else
            {
                // The pack quantity is stored on the pack asset before the generator is called
                // with it.
                primaryAsset.UpdateOrAddCustomAssetInfoValue(CustomAssetInfoTypeIds.PackQuantity,
                    action.ContainedAssetQuantity);

                var (success, productCode, errorMessage) =
                    emptyProductCodeGenerator.GenerateEmptyProductCode(action, primaryAsset);
                if (!success)
                {
                    await adapter.ShowErrorMessageAsync(
                        LocalizableStrings.SendSupportScreenshotMessage + errorMessage,
                        LocalizableStrings.SendToSupportTitle);
                    return false;
                }

                primaryAsset.ProductCode = productCode;
            }
        }

        var (canSave, isFatalError, message) =
            await new FullProductCodeAssignmentService(action).AssignFullProductCode(adapter, primaryAsset);
        if (!canSave)
        {
            // Fatal errors get the support wording, and other failures are shown under the
            // invalid-entry title. Either way the save is refused.
            if (isFatalError)
            {
                await adapter.ShowErrorMessageAsync(
                    LocalizableStrings.SendSupportScreenshotMessage + message,
                    LocalizableStrings.SendToSupportTitle);
            }
            else
            {
                await adapter.ShowErrorMessageAsync(message,
                    LocalizableStrings.InvalidEntry);
            }

            return false;
        }

        return true;
    }

    private static bool IsEmpty(AssetEntry assetEntry)
    {
        // A null entry, or one without a use state, counts as empty. Otherwise the IsEmpty flag of
        // that state in the repository map decides.
        if (assetEntry?.UseStateId != null)
        {
            return UseStateMap.Value[assetEntry.UseStateId.Value].IsEmpty;
        }

        return true;
    }

    private static Lazy<IDictionary<int, UseState>> UseStateMap =>
        new(() => IoC.Resolve<UseStateRepository>().GetMap());

    private static (AssetEntry, AssetEntry[]) GetAssets(PackAction action)
    {
        var packAsset = GetPackAsset(action);
        // Except removes the pack asset by equality and also collapses duplicate entries among the
        // remaining assets.
        var containedAssets = action.Assets.Except(new[] { packAsset }).ToArray();
        return (packAsset, containedAssets);
    }

    private static AssetEntry GetPackAsset(PackAction action)
    {
        var packAsset = action.PrimaryAsset;
        if (packAsset != null && action.SelectedAsset != null)
        {
            // Each custom info property of the selected asset whose type id the pack lacks is
            // cloned onto the pack. This mutates the primary asset, so repeated calls add nothing
            // for types already copied.
            var containerProperties = from property in action.SelectedAsset.CustomAssetInfoProperties
                where CustomAssetInfoIsNotPresent(packAsset, property.TypeId)
                select property;
            foreach (var containerProperty in containerProperties)
            {
                packAsset.CustomAssetInfoProperties.Add(containerProperty.Clone());
            }
        }

        return packAsset;
    }

    private static bool CustomAssetInfoIsNotPresent(AssetEntry assetEntry, int typeId)
    {
        // A null asset or a null property list counts as not present.
        return assetEntry?.CustomAssetInfoProperties?.None(cai => cai.TypeId == typeId) ?? true;
    }

    public void ProcessAction(PackAction action)
    {
        var (primaryAsset, containedAssets) = GetAssets(action);
        if (primaryAsset == null)
        {
            return;
        }

        primaryAsset.UpdateOrAddCustomAssetInfoValue(CustomAssetInfoTypeIds.PackQuantity,
            action.ContainedAssetQuantity);
        // When the selected asset has a bundle quantity, the pack's bundle quantity value is set
        // to null.
        if (action.SelectedAsset?.BundleQuantity != null)
        {
            action.PrimaryAsset.UpdateOrAddCustomAssetInfoValue(CustomAssetInfoTypeIds.BundleQuantity, null);
        }

        SetLastTestDateOnPack(primaryAsset, containedAssets);

        // Each contained asset gets the pack's scrubbed serial number as its pack number.
        AssociatePackedAssetsWithPack(containedAssets, primaryAsset.SerialNumber.ScrubAsSerialNumber());
    }

    private static void SetLastTestDateOnPack(AssetEntry packAsset,
        IEnumerable<AssetEntry> packedAssets)
    {
        // Only contained assets whose retest date yields a date are considered. The first of them
        // by ascending date is copied to the pack.
        var latestContainedAssetFillDate = (from a in packedAssets
                where a.HasCustomAssetInfoWithValue(CustomAssetInfoTypeIds.LastRetestDate)
                select a.GetCustomAssetInfo(CustomAssetInfoTypeIds.LastRetestDate)
                into cai
                where cai.ValueAsDateTime() != null
                orderby cai.ValueAsDateTime()
                select cai).FirstOrDefault();

        // If no contained asset has a date, the pack's existing retest date is left untouched.
        if (latestContainedAssetFillDate == null)
        {
            return;
        }

        packAsset.UpdateOrAddCustomAssetInfoValue(CustomAssetInfoTypeIds.LastRetestDate,
            latestContainedAssetFillDate.Value);
    }

    private static void AssociatePackedAssetsWithPack(IEnumerable<AssetEntry> packedAssets,
        string packAssetSerialNumber)
    {
        foreach (var asset in packedAssets)
        {
            asset.UpdateOrAddCustomAssetInfoValue(CustomAssetInfoTypeIds.PackNumber, packAssetSerialNumber);
        }
    }
}
