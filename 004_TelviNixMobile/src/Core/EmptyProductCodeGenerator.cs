/*
 * Builds the name of an empty product code from a text template, then looks up the matching active
 * product code. The action's id selects a template function and, for Combo tokens, a filter asset
 * type. Each {…} token in the template is resolved to a value and substituted in. A token can be
 * the asset family name, a custom asset info value read from the action or the asset, or a Combo
 * lookup in the custom asset info to product code map. Exceptions raised while building the name
 * come back to callers as a false flag with a message instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.Core {
    public class EmptyProductCodeGenerator {
        private readonly AssetFamilyRepository assetFamilyRepository;
        private readonly ICustomAssetInfoTypeProductCodeMapRepository customAssetInfoTypeProductCodeMapRepository;
        private readonly DeviceConfig deviceConfig;
        private readonly ProductCodeRepository productCodeRepository;
        /// <summary>
        /// Maps an action id to the function that picks its template. An action id missing here
        /// makes GenerateEmptyProductCodeName fail and HasProductCodeTemplateMap return false.
        /// CreateFill and MassFill use the cylinder template and CreateContainer uses the device
        /// container template. The asset-based entries choose the bundle or cylinder template from
        /// the asset's IsBundle and IsPack flags.
        /// </summary>
        private readonly Dictionary<int, Func<AssetEntry, DeviceConfig, AssetFamily, string>>
            productCodeTemplateMap =
                new Dictionary<int, Func<AssetEntry, DeviceConfig, AssetFamily, string>>
                {
                    {(int) ActionTypeId.PackCyl, GetTemplateForPackAction},
                    {(int) ActionTypeId.PackBundle, GetBundleTemplate},
                    {(int) ActionTypeId.CreateFill, GetCylinderTemplate},
                    {(int) ActionTypeId.MassFill, GetCylinderTemplate},
                    {(int) ActionTypeId.Asset, GetTemplateBasedUponAsset},
                    {(int) ActionTypeId.EditAsset, GetTemplateBasedUponAsset},
                    {(int) ActionTypeId.TransferOwnership, GetTemplateBasedUponAsset},
                    {(int) ActionTypeId.CreateContainer, GetContainerTemplate},
                    {(int) ActionTypeId.CarTransfer, GetTemplateBasedUponAsset},
                    {(int) ActionTypeId.VendorRequests, GetTemplateBasedUponAsset},
                    {(int) ActionTypeId.Refill, GetTemplateBasedUponAsset},
                    {(int) ActionTypeId.Fill, GetTemplateBasedUponAsset}
                };

        /// <summary>
        /// Maps an action id to the asset type used as a Combo filter when a token includes Type.
        /// VendorRequests has a template entry but no entry here, so DetermineTypeFrom gives it a
        /// null type filter.
        /// </summary>
        private readonly IDictionary<int, Func<AssetEntry, CustomAssetInfoTypeProductCodeMap.FilterAssetType>>
            filterMap =
                new Dictionary<int, Func<AssetEntry, CustomAssetInfoTypeProductCodeMap.FilterAssetType>>
                {
                    {(int) ActionTypeId.CreateFill, a => CustomAssetInfoTypeProductCodeMap.FilterAssetType.Asset},
                    {(int) ActionTypeId.MassFill, a => CustomAssetInfoTypeProductCodeMap.FilterAssetType.Asset},
                    {(int) ActionTypeId.CreateContainer, a => CustomAssetInfoTypeProductCodeMap.FilterAssetType.Container},
                    {(int) ActionTypeId.PackBundle, a => CustomAssetInfoTypeProductCodeMap.FilterAssetType.Bundle},
                    {(int) ActionTypeId.PackCyl, a => CustomAssetInfoTypeProductCodeMap.FilterAssetType.Bundle},
                    {(int) ActionTypeId.TransferOwnership, GetFilterAssetTypeFor},
                    {(int) ActionTypeId.Asset, GetFilterAssetTypeFor},
                    {(int) ActionTypeId.EditAsset, GetFilterAssetTypeFor},
                    {(int) ActionTypeId.CarTransfer, GetFilterAssetTypeFor},
                    {(int) ActionTypeId.Refill, GetFilterAssetTypeFor},
                    {(int) ActionTypeId.Fill, GetFilterAssetTypeFor}
                };

        public EmptyProductCodeGenerator(IDeviceConfigManager deviceConfigManager,
            ICustomAssetInfoTypeProductCodeMapRepository customAssetInfoTypeProductCodeMapRepository,
            ProductCodeRepository productCodeRepository, AssetFamilyRepository assetFamilyRepository) {
            // Reads the current device configuration once, and every template lookup in this
            // instance uses that same object.
            deviceConfig = deviceConfigManager.Current;
            this.assetFamilyRepository = assetFamilyRepository;
            this.customAssetInfoTypeProductCodeMapRepository = customAssetInfoTypeProductCodeMapRepository;
            this.productCodeRepository = productCodeRepository;
        }

        public virtual (bool success, ProductCode productCode, string errorMessage) GenerateEmptyProductCode(
            IAction action, AssetEntry asset) {
            // Asset family and ownership come from the action's data, not from the asset, so
            // either may be null. A null family only fails generation when the template uses
            // {AssetFamilyName}.
            var assetFamily = action.GetActionData<AssetFamily>(ActionDataType.AssetFamily);
            var ownership = action.GetActionData<Ownership>(ActionDataType.Ownership);
            return GenerateEmptyProductCode(action, asset, assetFamily, ownership);
        }

        public (bool success, ProductCode productCode, string errorMessage) GenerateEmptyProductCodeForSpecifiedAsset(
            IAction action, AssetEntry asset) {
            // Derives the asset family from the asset's own product code and uses the asset's
            // ownership, so no family data is needed on the action.
            var assetFamilies = assetFamilyRepository.GetByProductCode(asset.ProductCode).ToArray();

            // The lookup must yield exactly one family; zero or several families return failure
            // before any template is read.
            if (assetFamilies.None())
                return (false, null,
                    "Unable to generate a product code for asset '{0}', because it does not belong to an asset family.");

            if (assetFamilies.Count() > 1)

                return (false, null,
                    "Unable to generate a product code for asset '{0}', because it belongs to multiple asset families.");

            return GenerateEmptyProductCode(action, asset, assetFamilies.Single(), asset.Ownership);
        }

        private (bool success, ProductCode productCode, string errorMessage) GenerateEmptyProductCode(IAction action,
            AssetEntry asset, AssetFamily assetFamily, Ownership ownership) {
            var (success, productCodeName, errorMessage) =
                GenerateEmptyProductCodeName(action, asset, assetFamily, ownership);
            // A failure while building the name is passed through unchanged, and no repository
            // lookup happens then.
            if (success == false)
                return (false, null, errorMessage);

            // Only active product codes are searched, so a name that matches only an inactive code
            // is reported as not found.
            var productCode =
                productCodeRepository.GetByNameForProductCodeGeneration(productCodeName,
                    ProductSearchTypes.ActiveProductCodes);

            return productCode == null
                ? (false, null,
                    LocalizableStrings.EmptyProductCodeNotFound.FormatUsing(productCodeName))
                : (true, productCode, null);
        }

        public
            (bool success, string productCodeName, string errorMessage) GenerateEmptyProductCodeName(IAction action,
                AssetEntry asset, AssetFamily assetFamily, Ownership ownership) {
            // Any exception thrown here becomes a false result carrying the exception message.
            // This includes an action id absent from productCodeTemplateMap and an unresolved
            // token.
            try {
                var template = productCodeTemplateMap[action.ActionId](asset, deviceConfig, assetFamily);
                // Matches each brace-delimited token, and text outside braces stays literal. For
                // example, the template {AssetFamilyName}-{CAI:12} yields the tokens
                // {AssetFamilyName} and {CAI:12}.
                var regex = new Regex("({[^}]*})");
                var matches = regex.Matches(template);
                // Replaces every occurrence of each token with its value in turn. With family code
                // AB and custom asset info 12 holding 40, the example above becomes AB-40.
                var tokenizedEmpty = BuildTokenToValueMap(action, matches, asset, assetFamily, ownership).Aggregate(
                    template,
                    (current, entry) => current.Replace(entry.Key, entry.Value));

                return (true, tokenizedEmpty, null);
            } catch (Exception e) {
                return (false, null, e.Message);
            }
        }

        private IEnumerable<KeyValuePair<string, string>> BuildTokenToValueMap(IAction action,
            MatchCollection tokenMatches,
            AssetEntry asset, AssetFamily assetFamily, Ownership ownership) {
            // Because Add rejects duplicate keys, a template containing the same token twice
            // throws, and generation fails. Any token other than {AssetFamilyName}, {CAI:…} or
            // {Combo:…} also throws.
            var result = new Dictionary<string, string>();
            var matches = tokenMatches.OfType<Match>();
            foreach (var match in matches)
                if (match.Value == "{AssetFamilyName}") {
                    if (assetFamily == null)
                        throw new Exception(
                            "Asset Family is required to generate empty product code, but was not found on action.");
                    // The family's InitializationCode is preferred, and its Name is used only when
                    // that code is null.
                    result.Add(match.Value, assetFamily.InitializationCode ?? assetFamily.Name);
                } else if (match.Value.StartsWith("{CAI:")) {
                    result.Add(match.Value, GetSpecifiedCustomAssetInfoValue(action, asset, match.Value));
                } else if (match.Value.StartsWith("{Combo:")) {
                    result.Add(match.Value, GetProductCodePartFor(action, asset, match.Value, assetFamily, ownership));
                } else {
                    throw new ArgumentOutOfRangeException("Token is not supported: " + match.Value);
                }

            return result;
        }

        /// <summary>
        /// Looks for the value in three places in order: the action's dynamic form, then the key
        /// field when the action is a KeyFieldAction, then the asset's custom asset info
        /// properties. The first source with a value wins, and finding none throws.
        /// </summary>
        private static string GetSpecifiedCustomAssetInfoValue(IAction action, AssetEntry asset, string token) {
            var specifier = TemplatePartParser.CreateSpecifier(token);
            var value = action.GetCustomAssetInfoValueFromDynamicFormByType(specifier.CustomAssetInfoTypeId);
            if (value.DoesNotHaveValue())
                if (action is KeyFieldAction keyAction)
                    value = keyAction.GetKeyFieldValue(specifier.CustomAssetInfoTypeId);
            if (value.DoesNotHaveValue())
                value = asset?.CustomAssetInfoProperties.FirstOrDefault(c => c.TypeId == specifier.CustomAssetInfoTypeId)
                    ?.Value;

            if (value.DoesNotHaveValue()) {
                throw new Exception(
                    "Custom asset info {0} is required to generate an empty product code, but cannot be found on form data, key field, asset data, or in data obtained from the server"
                        .FormatUsing(specifier.CustomAssetInfoTypeId));
            }

            // With a value specifier, the value is split and one zero-based piece is kept. For
            // example, token {CAI:12[-,1]} on the value 40-BAR gives BAR. An index past the last
            // piece makes ElementAt throw.
            return specifier.ValueDelimiter != null
                ? value.Split(specifier.ValueDelimiter.Value).ElementAt(specifier.ValueIndex)
                : value;
        }

        /// <summary>
        /// Unlike GetSpecifiedCustomAssetInfoValue, this skips the key field and never splits. It
        /// returns null instead of throwing when no value is found, so a missing value reaches the
        /// combo lookup as null.
        /// </summary>
        private static string GetRawCustomAssetInfoValue(IAction action, AssetEntry asset, int customAssetInfoTypeId) {
            var value = action.GetCustomAssetInfoValueFromDynamicFormByType(customAssetInfoTypeId);
            if (value.HasValue())
                return value;
            var cai = asset?.CustomAssetInfoProperties.FirstOrDefault(c => c.TypeId == customAssetInfoTypeId);
            return cai?.Value;
        }

        /// <summary>
        /// Resolves a {Combo:…} token by looking up one row of the custom asset info to product
        /// code map. Only the parts named in the token are filled in, and the rest stay null when
        /// passed to GetFor.
        /// </summary>
        private string GetProductCodePartFor(IAction action, AssetEntry asset, string token, AssetFamily assetFamily,
            Ownership ownership) {
            var comboSpecifier = TemplatePartParser.CreateCombinationSpecifierFrom(token);

            int? assetFamilyId = null;
            if (comboSpecifier.IncludeAssetFamily) assetFamilyId = assetFamily?.Id;

            int? ownershipId = null;
            // Ownership from the action is preferred, with the asset's ownership used as the
            // fallback; ownership type below follows the same order.
            if (comboSpecifier.IncludeOwnership) ownershipId = ownership?.Id ?? asset?.Ownership?.Id;

            int? ownershipTypeId = null;
            if (comboSpecifier.IncludeOwnershipType)
                ownershipTypeId = (int?) ownership?.OwnershipTypeId ?? (int?) asset?.Ownership?.OwnershipTypeId;

            bool? isLiquid = null;
            if (comboSpecifier.IncludeIsLiquid)
                isLiquid = assetFamily?.IsLiquid;

            CustomAssetInfoTypeProductCodeMap.FilterAssetType? assetType = null;
            if (comboSpecifier.IncludeAssetType)
                assetType = DetermineTypeFrom(action, asset);

            int? customAssetInfoTypeId = null;
            string customAssetInfoValue = null;
            // Only the first two CAI entries of the token are used; any further entries are parsed
            // but ignored.
            if (comboSpecifier.CaiList.Any()) {
                customAssetInfoTypeId = comboSpecifier.CaiList.First().CustomAssetInfoTypeId;
                customAssetInfoValue =
                    GetRawCustomAssetInfoValue(action, asset, comboSpecifier.CaiList.First().CustomAssetInfoTypeId);
            }


            int? customAssetInfoTypeId2 = null;
            string customAssetInfoValue2 = null;
            if (comboSpecifier.CaiList.Count > 1) {
                customAssetInfoTypeId2 = comboSpecifier.CaiList[1].CustomAssetInfoTypeId;
                customAssetInfoValue2 = GetRawCustomAssetInfoValue(action, asset, comboSpecifier.CaiList[1].CustomAssetInfoTypeId);
            }

            var comboMatch = customAssetInfoTypeProductCodeMapRepository.GetFor(customAssetInfoTypeId,
                customAssetInfoValue,
                customAssetInfoTypeId2,
                customAssetInfoValue2,
                assetFamilyId, ownershipId, isLiquid,
                assetType, ownershipTypeId);

            // Having no matching row is an error, which GenerateEmptyProductCodeName turns into a
            // failure result.
            if (comboMatch == null)
                throw new Exception(
                    "Custom asset info combo was not found for {0}, so no empty product code can be generated."
                        .FormatUsing(token));

            return comboMatch.ValueToUse;
        }

        /// <summary>
        /// Packs and bundles both count as Bundle, and anything else counts as Asset.
        /// </summary>
        private static CustomAssetInfoTypeProductCodeMap.FilterAssetType GetFilterAssetTypeFor(AssetEntry asset) {
            return asset.IsBundle || asset.IsPack
                ? CustomAssetInfoTypeProductCodeMap.FilterAssetType.Bundle
                : CustomAssetInfoTypeProductCodeMap.FilterAssetType.Asset;
        }

        /// <summary>
        /// Returns null for action ids that have no filterMap entry, instead of throwing.
        /// </summary>
        private CustomAssetInfoTypeProductCodeMap.FilterAssetType? DetermineTypeFrom(IAction action,
            AssetEntry asset) {
            return filterMap.ContainsKey(
                action.ActionId)
                ? (CustomAssetInfoTypeProductCodeMap.FilterAssetType?) filterMap[action.ActionId](
                    asset)
                : null;
        }

        /// <summary>
        /// A null family falls back to the device config bundle template. Otherwise the family's
        /// bundle override is resolved through ValueOr, with that template as the default.
        /// </summary>
        private static string GetBundleTemplate(AssetEntry asset, DeviceConfig dc, AssetFamily assetFamily) {
            return assetFamily?.EmptyBundleProductCodeTemplateOverride.ValueOr(dc.EmptyBundleProductCodeTemplate) ??
                   dc.EmptyBundleProductCodeTemplate;
        }

        /// <summary>
        /// Same fallback rule as GetBundleTemplate, using the family's
        /// EmptyProductCodeTemplateOverride and the device cylinder template.
        /// </summary>
        private static string GetCylinderTemplate(AssetEntry asset, DeviceConfig dc, AssetFamily assetFamily) {
            return assetFamily?.EmptyProductCodeTemplateOverride.ValueOr(dc.EmptyCylinderProductCodeTemplate) ??
                   dc.EmptyCylinderProductCodeTemplate;
        }

        /// <summary>
        /// Reads IsBundle and IsPack directly, so the asset must not be null here.
        /// </summary>
        private static string GetTemplateBasedUponAsset(AssetEntry asset, DeviceConfig dc, AssetFamily assetFamily) {
            return asset.IsBundle || asset.IsPack
                ? GetBundleTemplate(asset, dc, assetFamily)
                : GetCylinderTemplate(asset, dc, assetFamily);
        }

        /// <summary>
        /// Containers ignore the asset and the asset family and use the device config template.
        /// </summary>
        private static string GetContainerTemplate(AssetEntry asset, DeviceConfig dc, AssetFamily assetFamily) {
            return dc.ContainerProductCodeTemplate;
        }

        /// <summary>
        /// Unlike GetTemplateBasedUponAsset, this accepts a null asset and treats it as a bundle.
        /// </summary>
        private static string GetTemplateForPackAction(AssetEntry asset, DeviceConfig dc, AssetFamily assetFamily) {
            return asset == null || asset.IsPack || asset.IsBundle
                ? GetBundleTemplate(asset, dc, assetFamily)
                : GetCylinderTemplate(asset, dc, assetFamily);
        }

        /// <summary>
        /// True only when the action id has a template function and that function returns a
        /// non-empty template. The tokens are not checked, so generation can still fail.
        /// </summary>
        public virtual bool HasProductCodeTemplateMap(IAction action, AssetEntry asset) {
            var assetFamily = action.GetActionData<AssetFamily>(ActionDataType.AssetFamily);
            return productCodeTemplateMap.ContainsKey(action.ActionId) &&
                   !string.IsNullOrEmpty(productCodeTemplateMap[action.ActionId](asset, deviceConfig, assetFamily));
        }
    }
}
