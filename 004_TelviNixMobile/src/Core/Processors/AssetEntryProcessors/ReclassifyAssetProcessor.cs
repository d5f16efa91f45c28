/*
 * Reclassifies a non-container asset entry by settling which product code it gets, according to
 * the device's reclassify mode. In the generate mode, an empty code is generated and then, for
 * assets whose use state is not empty, mapped to a full code. In the family-and-capacity mode, the
 * user picks a code. In any other mode, the ProductCode stored on the current action is used.
 * Codes that are picked or mapped are cached in the current action's data under keys built from
 * the empty code or asset family plus the capacity value. Later entries with the same key reuse a
 * cached code without prompting again, and a key is removed whenever server validation rejects its
 * code. Finally, an empty-state asset can have a full code swapped back to its empty counterpart.
 */
using TelviNix.Mobile.Core.ProductCodeGeneration;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors;

public class ReclassifyAssetProcessor : IAssetEntryProcessor
{
    private readonly DeviceConfig deviceConfig;
    private readonly EmptyProductCodeGenerator emptyProductCodeGenerator;
    private readonly ProductCodeRepository productCodeRepository;
    private readonly INavigationProvider navigationProvider;
    private readonly IUseStateRepository useStateRepository;
    private readonly CustomAssetInfoOptionsRepository customAssetInfoOptionsRepository;
    private readonly ReclassifyService reclassifyService;

    public RfidScanAcceptance? AcceptRfidScansOverride => RfidScanAcceptance.SingleScanOnly;

    public ReclassifyAssetProcessor()
    {
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        emptyProductCodeGenerator = IoC.Resolve<EmptyProductCodeGenerator>();
        productCodeRepository = IoC.Resolve<ProductCodeRepository>();
        navigationProvider = IoC.Resolve<INavigationProvider>();
        useStateRepository = IoC.Resolve<IUseStateRepository>();
        customAssetInfoOptionsRepository = IoC.Resolve<CustomAssetInfoOptionsRepository>();
        reclassifyService = IoC.Resolve<ReclassifyService>();
    }

    /// <summary>
    /// Unwraps the parameters and delegates to the overload that takes an adapter and an asset
    /// entry.
    /// </summary>
    public async Task<bool> ProcessAsync(AssetEntryProcessorParameters parameters)
    {
        return await ProcessAsync(parameters.Adapter, parameters.ItemEntryResult.Asset);
    }

    public async Task<bool> ProcessAsync(IAdapter adapter, AssetEntry assetEntry)
    {
        var action = AppData.CurrentAction;
        // Container entries are rejected before any product code work begins.
        if (assetEntry is ContainerEntry)
        {
            await adapter.ShowErrorMessageAsync(LocalizableStrings.ContainerCannotBeReclassified, LocalizableStrings.SendToSupportTitle);
            return false;
        }

        // This action-level code is the default; the two connected modes below replace it.
        var productCode = action.GetActionData<ProductCode>(ActionDataType.ProductCode);

        // In generate mode, the empty code is assigned first, and EmptyToFullPCode may then
        // replace it with a full code. The final choice is read back from the entry.
        if (deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.ConnectedGenerateProductCodes)
        {
            var (success, errorMessage) = GenerateAndAssignProductCode(assetEntry);
            if (!success)
            {
                await adapter.ShowErrorMessageAsync(errorMessage);
                return false;
            }

            var (fullSuccess, fullErrorMessage) = await EmptyToFullPCode(assetEntry, adapter, action);
            if (!fullSuccess)
            {
                await adapter.ShowErrorMessageAsync(fullErrorMessage);
                return false;
            }

            productCode = assetEntry.ProductCode;
        }
        else if (deviceConfig.ReclassifyAssetActionMode == ReclassifyAssetActionModes.ConnectedEnterProuductCodePerAssetFamilyAndCapacity)
        {
            var assetFamily = action.GetActionData<AssetFamily>(ActionDataType.AssetFamily);
            var capacity = GetCapacityCai(assetEntry)?.ValueToStore;
            // The key combines the asset family name with the capacity value. Assets of the same
            // family and capacity therefore share one selected code for the rest of the action.
            var cacheKey = GetCacheKeyFor(assetFamily, capacity);
            if (action.HasActionData(cacheKey))
                productCode = action.GetActionData<ProductCode>(cacheKey);
            else
            {
                var searchOptions = SearchOptions.ActiveProductCodes(13);
                var selectedResult = await navigationProvider.ShowModalAsync<SelectItemResult<ProductCode>>(adapter, MobileViews.SelectProductCodeForAsset, searchOptions);
                var selectedProductCode = selectedResult?.Item;
                // A selection is used only when the entry has an asset id, because validation
                // needs one. When there is no id, the selection-required message is shown even if
                // a code was picked.
                if (selectedProductCode != null && assetEntry.AssetId.HasValue)
                {
                    // Only codes that pass server validation are cached. A code is rejected when
                    // the response is invalid or its data says it is not valid.
                    var response = await reclassifyService.Validate(assetEntry.AssetId.Value, selectedProductCode.Id);
                    if (response.IsInvalid || response.Data?.IsValid == false)
                    {
                        await adapter.ShowErrorMessageAsync(response.ErrorMsg);
                        return false;
                    }

                    action.SetActionData(cacheKey, selectedProductCode);
                    productCode = selectedProductCode;
                }
                else
                {
                    await adapter.ShowErrorMessageAsync(LocalizableStrings.ProductCodeSelectionRequiredMessage);
                    return false;
                }
            }
        }

        assetEntry.ProductCode = productCode;
        // Runs in every mode, after the chosen code is assigned.
        ConvertFullToEmptyPCode(assetEntry);

        return true;
    }

    private (bool, string) GenerateAndAssignProductCode(AssetEntry assetEntry)
    {
        var (success, emptyProductCode, errorMessage) = emptyProductCodeGenerator.GenerateEmptyProductCode(AppData.CurrentAction, assetEntry);
        if (success)
        {
            assetEntry.ProductCode = emptyProductCode;
            return (true, null);
        }

        return (false, errorMessage);
    }

    /// <summary>
    /// Swaps a full code for its mapped empty code only when all of these hold: the auto-convert
    /// flag is on, the entry has a use state, that state is empty, and the code is full with an
    /// empty code assigned. If the empty code is not found, the full code stays.
    /// </summary>
    private void ConvertFullToEmptyPCode(AssetEntry assetEntry)
    {
        if (!deviceConfig.AutoConvertFullToEmptyProductCodeDuringReclassify)
            return;

        if (!assetEntry.UseStateId.HasValue)
            return;

        var isAssetEmpty = useStateRepository.Get(assetEntry.UseStateId.Value)?.IsEmpty == true;
        if (!isAssetEmpty)
            return;

        if (!assetEntry.ProductCode.IsFullAndHasEmptyAssigned)
            return;

        var pCode = productCodeRepository.Get(assetEntry.ProductCode.EmptyProductCodeId!.Value);
        if (pCode != null)
        {
            assetEntry.ProductCode = pCode;
        }
    }

    /// <summary>
    /// Returns (true, null) whenever nothing needs mapping. It returns false with a message when no
    /// mapping exists, when the user skips a required selection, or when validation fails.
    /// </summary>
    private async Task<(bool, string)> EmptyToFullPCode(AssetEntry assetEntry, IAdapter adapter, BaseAction action)
    {
        if (assetEntry.UseStateId == null)
            return (true, null);

        // An unknown use state record counts as not "not empty", so the entry keeps its empty
        // code.
        var isNotEmpty = useStateRepository.Get(assetEntry.UseStateId.Value)?.IsEmpty == false;
        if (!isNotEmpty)
            return (true, null);

        if (!assetEntry.ProductCode.IsEmpty)
            return (true, null);

        // The key pairs the empty code's id with the capacity, so mappings are reused per empty
        // code and capacity.
        var capacity = GetCapacityCai(assetEntry)?.ValueToStore;
        var cacheKey = GetCacheKeyFor(assetEntry.ProductCode, capacity);
        if (action.HasActionData(cacheKey))
        {
            assetEntry.ProductCode = action.GetActionData<ProductCode>(cacheKey);
            return (true, null);
        }

        // A full product code is determined based on the selected empty product code
        var assetFamily = action.GetActionData<AssetFamily>(ActionDataType.AssetFamily);

        var fullProductCodes = productCodeRepository.GetFullProductCodesFor(
                assetEntry.ProductCode,
                assetFamily?.Id,
                13)
            .ToList();
        if (fullProductCodes.None())
        {
            return (false, LocalizableStrings.ProductCodeX0NotMappedProperlyMessage.FormatUsing(assetEntry.ProductCode.ItemDisplayName));
        }

        // A single mapped full code is taken without asking the user.
        if (fullProductCodes.Count == 1)
        {
            var productCode = fullProductCodes.Single();
            assetEntry.ProductCode = productCode;
            if (!action.HasActionData(cacheKey))
                action.SetActionData(cacheKey, productCode);
        }
        else
        {
            // With several candidates, the user must choose from full codes filtered by this empty
            // code and asset family. The asset and its empty code are shown as context.
            var searchOptions = SearchOptions.ActiveFullProductCodes(24);
            searchOptions.EmptyProductCodeIdFilter = assetEntry.ProductCode.Id;
            searchOptions.AssetFamilyIdFilter = assetFamily?.Id;
            searchOptions.Label = LocalizableStrings.ViewTitleSelectFullProductCode;
            searchOptions.Required = true;
            searchOptions.Data = [
                (LocalizableStrings.LabelAsset, assetEntry.DisplayName),
                (LocalizableStrings.EmptyProductCodeLabel, assetEntry.ProductCode.ItemDisplayName)
            ];
            var selectedResult = await navigationProvider.ShowModalAsync<SelectItemResult<ProductCode>>(adapter, MobileViews.SelectProductCodeForAsset, searchOptions);
            if (selectedResult?.Item != null)
            {
                assetEntry.ProductCode = selectedResult.Item;
                if (!action.HasActionData(cacheKey))
                    action.SetActionData(cacheKey, selectedResult.Item);
            }
            else
            {
                return (false, LocalizableStrings.FullProductCodeSelectionRequiredForAsset);
            }
        }

        // Without an asset id the code cannot be validated. The cache entry is dropped so that a
        // later entry does not reuse an unvalidated code.
        if (!assetEntry.AssetId.HasValue)
        {
            action.RemoveActionData(cacheKey);
            return (false, LocalizableStrings.FullProductCodeSelectionRequiredForAsset);
        }

        // If the server rejects the code, its cache entry is removed, so the next asset with the
        // same key is mapped or prompted again.
        var response = await reclassifyService.Validate(assetEntry.AssetId.Value, assetEntry.ProductCode.Id);
        if (response.IsInvalid || response.Data?.IsValid == false)
        {
            action.RemoveActionData(cacheKey);
            return (false, response.ErrorMsg);
        }

        return (true, null);
    }

    private CustomAssetInfoOption GetCapacityCai(AssetEntry assetEntry)
    {
        return GetCaiOption(assetEntry, CustomAssetInfoTypeIds.Capacity);
    }

    /// <summary>
    /// Returns null when the entry has no property of that type, or when its value is empty.
    /// Otherwise it looks up the option by the property's display value.
    /// </summary>
    private CustomAssetInfoOption GetCaiOption(AssetEntry assetEntry, int typeId)
    {
        var cai = assetEntry.CustomAssetInfoProperties?.FirstOrDefault(c => c.TypeId == typeId);
        if (cai == null || cai.Value.DoesNotHaveValue())
            return null;

        return customAssetInfoOptionsRepository.GetByDisplayValue(cai.TypeId, cai.Value);
    }

    /// <summary>
    /// Keys by the empty code's id. The overload below keys by asset family name, and both use the
    /// same separator.
    /// </summary>
    private string GetCacheKeyFor(ProductCode emptyCode, string capacity)
    {
        return "{0}^^^{1}".FormatUsing(emptyCode.Id, capacity);
    }

    private string GetCacheKeyFor(AssetFamily assetFamily, string capacity)
    {
        return "{0}^^^{1}".FormatUsing(assetFamily.Name, capacity);
    }
}
