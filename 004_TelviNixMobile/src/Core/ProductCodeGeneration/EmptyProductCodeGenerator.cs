/*
 * Builds the name of an empty product code for an asset from a template, then resolves that name
 * to an active product code. The selector supplies a template whose tokens each become a value:
 * the asset family name, custom asset info read off the action or asset, or a value from a
 * combination map in the repository. The raw tokens are then replaced in the template text. Lookup
 * failures during name building are thrown and then caught, so callers get a (success, value,
 * message) tuple instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.Core.ProductCodeGeneration
{
  public class EmptyProductCodeGenerator
  {
    private readonly AssetFamilyRepository assetFamilyRepository;
    private readonly ICustomAssetInfoTypeProductCodeMapRepository customAssetInfoTypeProductCodeMapRepository;
    private readonly ProductCodeRepository productCodeRepository;
    private readonly IProductCodeTemplateSelector templateSelector;

    /// <summary>
    /// Keyed by action.ActionId and read by DetermineTypeFrom. Some entries give a fixed asset type
    /// whatever the asset. The rest go to GetFilterAssetTypeFor, which reads the asset's bundle and
    /// pack flags, so for those action ids the asset must not be null.
    /// </summary>
    private readonly IDictionary<int, Func<AssetEntry, CustomAssetInfoTypeProductCodeMap.FilterAssetType>> filterMap =
      new Dictionary<int, Func<AssetEntry, CustomAssetInfoTypeProductCodeMap.FilterAssetType>>
      {
        { 0, _ => CustomAssetInfoTypeProductCodeMap.FilterAssetType.Asset },
        { 145, _ => CustomAssetInfoTypeProductCodeMap.FilterAssetType.Asset },
        { 1, _ => CustomAssetInfoTypeProductCodeMap.FilterAssetType.Container },
        { 101, _ => CustomAssetInfoTypeProductCodeMap.FilterAssetType.Bundle },
        { 63, _ => CustomAssetInfoTypeProductCodeMap.FilterAssetType.Bundle },
        { 24, GetFilterAssetTypeFor },
        { 42, GetFilterAssetTypeFor },
        { 108, GetFilterAssetTypeFor },
        { 13, GetFilterAssetTypeFor },
        { 49, GetFilterAssetTypeFor },
        { 64, GetFilterAssetTypeFor },
      };

    public EmptyProductCodeGenerator(IProductCodeTemplateSelector templateSelector, ICustomAssetInfoTypeProductCodeMapRepository customAssetInfoTypeProductCodeMapRepository, ProductCodeRepository productCodeRepository, AssetFamilyRepository assetFamilyRepository)
    {
      this.templateSelector = templateSelector;
      this.assetFamilyRepository = assetFamilyRepository;
      this.customAssetInfoTypeProductCodeMapRepository = customAssetInfoTypeProductCodeMapRepository;
      this.productCodeRepository = productCodeRepository;
    }

    /// <summary>
    /// Takes the asset family and ownership from the action's data rather than from the asset, then
    /// follows the shared path.
    /// </summary>
    public virtual (bool success, ProductCode productCode, string? errorMessage) GenerateEmptyProductCode(IAction action, AssetEntry asset)
    {
      var assetFamily = action.GetActionData<AssetFamily>(ActionDataType.AssetFamily);
      var ownership = action.GetActionData<Ownership>(ActionDataType.Ownership);

      return GenerateEmptyProductCode(action, asset, assetFamily, ownership);
    }

    /// <summary>
    /// Here the family is found from the asset's own product code, and the ownership comes from the
    /// asset. Exactly one family must match, and both error messages keep an unfilled '{0}' for the
    /// asset.
    /// </summary>
    public (bool success, ProductCode productCode, string errorMessage) GenerateEmptyProductCodeForSpecifiedAsset(IAction action, AssetEntry asset)
    {
      var families = assetFamilyRepository.GetByProductCode(asset.ProductCode)
                                          .ToArray();

      if (families.None())
      {
        return (false, null, "Unable to generate a product code for asset '{0}', because it does not belong to an asset family.");
      }

      if (families.Count() > 1)
      {
        return (false, null, "Unable to generate a product code for asset '{0}', because it belongs to multiple asset families.");
      }

      return GenerateEmptyProductCode(action, asset, families.Single(), asset.Ownership);
    }

    /// <summary>
    /// Fails at one of two stages. A name-building failure returns its message unchanged. A built
    /// name with no active product code gives the localized not-found message, formatted with that
    /// name.
    /// </summary>
    private (bool success, ProductCode productCode, string errorMessage) GenerateEmptyProductCode(IAction action, AssetEntry asset, AssetFamily assetFamily, Ownership ownership)
    {
      (var success, var productCodeType, var generateEmptyProductCodeName) = GenerateEmptyProductCodeName(action, asset, assetFamily, ownership);

      if (!success)
      {
        return (false, null, generateEmptyProductCodeName);
      }

      var productCode = this.productCodeRepository.GetByNameForProductCodeGeneration(productCodeType, ProductSearchTypes.ActiveProductCodes);

      if (productCode == null)
      {
        return (false, null, LocalizableStrings.EmptyProductCodeNotFound.FormatUsing(productCodeType));
      }

      return (true, productCode, null);
    }

    /// <summary>
    /// Each raw token is replaced everywhere it appears in the template text, one map entry at a
    /// time. Any exception while selecting the template or resolving a token becomes a failed
    /// result carrying the exception's message. Examples are a missing family, missing custom asset
    /// info, an unsupported token type or no combination map.
    /// </summary>
    public (bool success, string name, string? errorMessage) GenerateEmptyProductCodeName(IAction action, AssetEntry asset, AssetFamily assetFamily, Ownership ownership)
    {
      try
      {
        var template = templateSelector.GetTemplateFor(action, asset, assetFamily);

        var potential = BuildTokenToValueMap(action, new ProductCodeTemplate(template), asset, assetFamily, ownership)
          .Aggregate(template, (current, entry) => current.Replace(entry.Key, entry.Value));
        return (true, potential, null);
      }
      catch (Exception ex)
      {
        return (false, null, ex.Message);
      }
    }

    private IEnumerable<KeyValuePair<string, string>> BuildTokenToValueMap(IAction action, ProductCodeTemplate template, AssetEntry? asset, AssetFamily assetFamily, Ownership ownership)
    {
      var map = new Dictionary<string, string>();

      foreach ((string rawToken, ProductCodeToken token) in template.Tokens())
      {
        var value = token switch
        {
          AssetFamilyNameToken _ => GetAssetFamilyName(assetFamily),
          CustomAssetInfoToken caiToken => GetSpecifiedCustomAssetInfoValue(action, asset, caiToken.Specifier),
          CombinationToken cst => GetProductCodePartFor(action, asset, cst.Specifier, rawToken, assetFamily, ownership),
          _ => throw new ArgumentOutOfRangeException("Token is not supported: " + rawToken)
        };

        // Add throws on a repeated raw token, and that exception, like those from the resolvers,
        // reaches the catch in GenerateEmptyProductCodeName.
        map.Add(rawToken, value);
      }

      return map;
    }

    private static string GetAssetFamilyName(AssetFamily? assetFamily)
    {
      if (assetFamily == null)
      {
        throw new Exception("Asset Family is required to generate empty product code, but was not found on action.");
      }

      // Only a null InitializationCode falls back to Name, so an empty code is used as it is.
      return assetFamily.InitializationCode ?? assetFamily.Name;
    }

    /// <summary>
    /// Looks first at the dynamic form, then at the key field when the action is a KeyFieldAction,
    /// then at the asset's own properties. It throws when all three give no value.
    /// </summary>
    private static string GetSpecifiedCustomAssetInfoValue(IAction action, AssetEntry? asset, CustomAssetInfoSpecifier specifier)
    {
      var value = action.GetCustomAssetInfoValueFromDynamicFormByType(specifier.CustomAssetInfoTypeId);
      if (value.DoesNotHaveValue() && action is KeyFieldAction kfAction)
      {
        value = kfAction.GetKeyFieldValue(specifier.CustomAssetInfoTypeId);
      }

      if (value.DoesNotHaveValue())
      {
        value = asset?.CustomAssetInfoProperties.FirstOrDefault(c => c.TypeId == specifier.CustomAssetInfoTypeId)?.Value;
      }

      if (value.DoesNotHaveValue())
      {
        throw new Exception("Custom asset info {0} is required to generate an empty product code, but cannot be found on form data, key field, asset data, or in data obtained from the server".FormatUsing(specifier.CustomAssetInfoTypeId));
      }

      // With a delimiter, the value is split and one part is picked: 'A|B|C' with '|' and index 1
      // gives 'B'. An index past the last part throws, which the caller turns into a failure.
      return specifier.ValueDelimiter.HasValue
        ? value.Split(specifier.ValueDelimiter.Value)
          .ElementAt(specifier.ValueIndex)
        : value;
    }

    /// <summary>
    /// Unlike the specified lookup, this skips the key field, applies no delimiter and does not
    /// throw. A missing value comes back null and is passed to the map query as is.
    /// </summary>
    private static string? GetRawCustomAssetInfoValue(IAction action, AssetEntry? asset, int customAssetInfoTypeId)
    {
      var value = action.GetCustomAssetInfoValueFromDynamicFormByType(customAssetInfoTypeId);
      if (value.HasValue())
      {
        return value;
      }

      var customAssetInfoSelected = asset?.CustomAssetInfoProperties.FirstOrDefault(c => c.TypeId == customAssetInfoTypeId);
      return customAssetInfoSelected?.Value;
    }

    /// <summary>
    /// Each Include flag on the specifier turns on one filter, and filters left off stay null in
    /// the repository query. Ownership values come from the passed ownership first and otherwise
    /// from the asset's ownership.
    /// </summary>
    private string GetProductCodePartFor(IAction action, AssetEntry? asset, CombinationSpecifier specifier, string token, AssetFamily? assetFamily, Ownership? ownership)
    {
      int? assetFamilyId = null;
      int? ownershipId = null;
      int? ownershipTypeId = null;
      CustomAssetInfoTypeProductCodeMap.FilterAssetType? assetType = null;
      bool? isLiquid = null;

      if (specifier.IncludeAssetFamily)
      {
        assetFamilyId = assetFamily?.Id;
      }

      if (specifier.IncludeOwnership)
      {
        ownershipId = ownership != null ? ownership.Id : asset?.Ownership?.Id;
      }

      if (specifier.IncludeOwnershipType)
      {
        ownershipTypeId = (int?)(ownership?.OwnershipTypeId ?? asset?.Ownership?.OwnershipTypeId);
      }

      if (specifier.IncludeIsLiquid)
      {
        isLiquid = assetFamily?.IsLiquid;
      }

      if (specifier.IncludeAssetType)
      {
        assetType = DetermineTypeFrom(action, asset);
      }

      int? customAssetInfo1TypeId = null;
      string? customAssetInfo1 = null;
      // Only the first two entries of CaiList become query filters, and any further entries are
      // not read.
      if (specifier.CaiList.Any())
      {
        customAssetInfo1TypeId = specifier.CaiList.First().CustomAssetInfoTypeId;
        customAssetInfo1 = GetRawCustomAssetInfoValue(action, asset, specifier.CaiList.First().CustomAssetInfoTypeId);
      }

      int? customAssetInfo2TypeId = null;
      string? customAssetInfo2 = null;
      if (specifier.CaiList.Count > 1)
      {
        customAssetInfo2TypeId = specifier.CaiList[1].CustomAssetInfoTypeId;
        customAssetInfo2 = GetRawCustomAssetInfoValue(action, asset, specifier.CaiList[1].CustomAssetInfoTypeId);
      }

      var customAssetInfoTypeProductCodeMaps = customAssetInfoTypeProductCodeMapRepository.GetFor(customAssetInfo1TypeId, customAssetInfo1, customAssetInfo2TypeId, customAssetInfo2, assetFamilyId, ownershipId, isLiquid, assetType, ownershipTypeId);
      // A null result means no map matched the filters, and the message names the raw token.
      if (customAssetInfoTypeProductCodeMaps == null)
      {
        throw new Exception("Custom asset info combo was not found for {0}, so no empty product code can be generated.".FormatUsing(token));
      }

      return customAssetInfoTypeProductCodeMaps.ValueToUse;
    }

    private static CustomAssetInfoTypeProductCodeMap.FilterAssetType GetFilterAssetTypeFor(AssetEntry asset)
    {
      // A bundle or a pack maps to Bundle, and any other asset maps to Asset.
      return !asset.IsBundle && !asset.IsPack
        ? CustomAssetInfoTypeProductCodeMap.FilterAssetType.Asset
        : CustomAssetInfoTypeProductCodeMap.FilterAssetType.Bundle;
    }

    private CustomAssetInfoTypeProductCodeMap.FilterAssetType? DetermineTypeFrom(IAction action, AssetEntry? asset)
    {
      // Action ids absent from filterMap give null, which leaves the asset-type filter off.
      return !filterMap.ContainsKey(action.ActionId)
        ? null
        : filterMap[action.ActionId](asset);
    }

    public bool HasProductCodeTemplateMap(IAction action, AssetEntry asset)
    {
      return templateSelector.HasTemplateFor(action, asset);
    }
  }
}
