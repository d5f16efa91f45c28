/*
 * Assigns a full product code to an asset entry that holds, or is given, an empty product code, on
 * behalf of an action that supplies the options, asset family and product code map.
 * AssignFullProductCode may first generate empty codes. It then looks in the action's
 * ProductCodeMap for an entry keyed by empty code and capacity. If none is found, it picks the
 * single candidate full code or asks the user in a modal, fetches the expiration from the server
 * and records a new map entry. That map is shared state: later assets with the same empty code and
 * capacity reuse the earlier choice, pressure and expiry. Working pressure is checked against the
 * filling pressure stored on the mapping, so the entry must exist before that check runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.UnitOfMeasureConversion;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.Resolvers;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.Core.ProductCodeGeneration
{
    public class FullProductCodeAssignmentService : IFullProductCodeAssignmentService
    {
        private readonly ClassificationsService classificationsService;
        private readonly DeviceConfig deviceConfig;
        private readonly INavigationProvider navigationProvider;
        private readonly INetworkStatusProvider networkStatusProvider;
        private readonly IPreferencesManager preferencesManager;
        private readonly ProductCodeRepository productCodeRepository;
        private readonly UnitOfMeasureConverterService unitOfMeasureConverterService;
        private readonly WorkingPressureResolver workingPressureResolver;
        private readonly EmptyProductCodeGenerator emptyProductCodeGenerator;
        private readonly IVibrationProvider vibrationProvider;
        private readonly CustomAssetInfoResolver customAssetInfoResolver;
        /// <summary>
        /// The action whose options, asset family, assets and ProductCodeMap are read and changed
        /// by every call on this service.
        /// </summary>
        private readonly IAssignsFullProductCodes action;

        /// <summary>
        /// Dependencies come from the IoC container, and the device configuration is captured once
        /// here, so later changes to the current config are not seen by this instance.
        /// </summary>
        public FullProductCodeAssignmentService(IAssignsFullProductCodes action)
        {
            classificationsService = IoC.Resolve<ClassificationsService>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            navigationProvider = IoC.Resolve<INavigationProvider>();
            networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
            preferencesManager = IoC.Resolve<IPreferencesManager>();
            productCodeRepository = IoC.Resolve<ProductCodeRepository>();
            unitOfMeasureConverterService = IoC.Resolve<UnitOfMeasureConverterService>();
            workingPressureResolver = IoC.Resolve<WorkingPressureResolver>();
            emptyProductCodeGenerator = IoC.Resolve<EmptyProductCodeGenerator>();
            vibrationProvider = IoC.Resolve<IVibrationProvider>();
            customAssetInfoResolver = IoC.Resolve<CustomAssetInfoResolver>();
            this.action = action;
        }

        /// <summary>
        /// Returns success, sendToSupport (set only when no full code is mapped to the
        /// empty code) and a message; assetEntry.ProductCode and ExpDate may already be changed
        /// when it fails.
        /// </summary>
        public async Task<(bool success, bool sendToSupport, string message)> AssignFullProductCode(IAdapter adapter, AssetEntry assetEntry, IBarcodeScanner barcodeScanner = null)
        {
            var options = action.FullProductCodeAssignmentOptions;

            // Without empty-code generation, the entry must already carry a valid code, because
            // nothing below would supply one.
            if (!options.ShouldGenerateEmptyProductCodesForUnknownAssets)
            {
                if (assetEntry.ProductCode == null || !assetEntry.ProductCode.IsValid)
                {
                    return (
                        false,
                        false,
                        LocalizableStrings.AssetProductCodeInvalid.FormatUsing(assetEntry.DisplayName));
                }
            }

            // Generation replaces ProductCode with a generated empty code, but only when
            // GenerateEmptyProductCodeUsingAssetFamily is set; otherwise it succeeds without
            // changing anything.
            if (options.ShouldReclassifyAssetsToEmptyFirst || options.ShouldGenerateEmptyProductCodesForUnknownAssets)
            {
                var emptyProductCodeGenerationResult = GenerateEmptyProductCodes(assetEntry);
                if (!emptyProductCodeGenerationResult.isSuccess)
                {
                    return (false, false, emptyProductCodeGenerationResult.validationMessage);
                }
            }

            // Checked again because generation may have changed or skipped the code.
            if (assetEntry.ProductCode == null || !assetEntry.ProductCode.IsValid)
            {
                return (
                    false,
                    false,
                    LocalizableStrings.AssetProductCodeInvalid.FormatUsing(assetEntry.DisplayName));
            }

            // Captured before ProductCode is overwritten with the full code; it is the map key and
            // is passed to pressure validation.
            var emptyProductCode = assetEntry.ProductCode;
            var productCodeMapValue = GetMappedProductCode(assetEntry, emptyProductCode);
            // Map hit: the earlier choice is applied without a count, a prompt or a server
            // expiration call; DaysToExpire of 30, for example, sets ExpDate to now plus 30 days.
            if (productCodeMapValue != null)
            {
                assetEntry.ProductCode = productCodeMapValue.FullProductCode;

                if (productCodeMapValue.DaysToExpire.HasValue)
                {
                    assetEntry.ExpDate = DateTime.Now.AddDays(productCodeMapValue.DaysToExpire.Value);
                }

                if (options.ShouldValidateWorkingPressure)
                {
                    var pressureValidationResult =
                        await ValidateWorkingPressureIfNecessary(assetEntry, emptyProductCode, adapter);
                    if (!pressureValidationResult.IsSuccess)
                    {
                        return (false, false, pressureValidationResult.ValidationMessage);
                    }
                }

                return (true, false, null);
            }

            // Counts the full codes linked to this empty code, narrowed by the action's asset
            // family (when there is one) and by the action id.
            var fullProductCodeCount = productCodeRepository.CountProductCodes(
                ProductSearchTypes.FullProductCodes,
                assetEntry.ProductCode.Id,
                action.AssetFamily?.Id,
                currentActionId: action.ActionId);


            // No full code is linked at all, so this is the only path that returns sendToSupport
            // as true.
            if (fullProductCodeCount == 0)
            {
                return (false, true, LocalizableStrings.FullProductCodeNotMapped.FormatUsing(assetEntry.ProductCode.Name));
            }

            Measurement pressure = null;

            // The single candidate is taken silently only when no fill pressure must be entered
            // per product code; otherwise the user is asked even for one candidate, so a pressure
            // can be entered.
            if (fullProductCodeCount == 1 && (!options.CanCollectPressure || !deviceConfig.EnterFillPressurePerProductCode))
            {
                var productCode = productCodeRepository.GetFullProductCodesFor(assetEntry.ProductCode, action.AssetFamily?.Id, action.ActionId).Single();
                assetEntry.ProductCode = productCode;
            }
            else
            {
                // Sound and vibration signal that the user must now make a choice.
                adapter.PlaySound(Sound.SelectionNeeded);
                vibrationProvider.VibrateSelectionNeeded();

                var searchOptions = SearchOptions.ActiveFullProductCodes(action.ActionId);
                searchOptions.EmptyProductCodeIdFilter = assetEntry.ProductCode.Id;
                searchOptions.AssetFamilyIdFilter = action.AssetFamily?.Id;
                // The option's prompt wins; the default title is used only when it is null.
                searchOptions.Label = options.FullProductCodeSelectionPrompt ?? LocalizableStrings.ViewTitleSelectFullProductCode;
                searchOptions.Data = new List<(string DataLabel, string DataValue)>
                {
                    (
                        DataLabel: LocalizableStrings.LabelAsset,
                        DataValue: assetEntry.DisplayName
                    )
                };

                // Capacity is shown only when capacity is in use and has a non-empty display name.
                var capacity = GetCapacityCai(assetEntry);
                if (capacity?.DisplayName.HasValue() == true)
                {
                    searchOptions.Data.Add((LocalizableStrings.LabelCapacity, capacity.DisplayName));
                }

                var fillBy = action.AssetFamily?.GetFillByMethod();
                // The pressure field is added only when the asset family fills by the method
                // "Pressure"; otherwise the result's Measurement stays unset.
                if (options.CanCollectPressure && deviceConfig.EnterFillPressurePerProductCode &&
                    fillBy == "Pressure")
                {
                    searchOptions.MeasurementOptions =
                        CollectMeasurementOptions.Pressure(deviceConfig.EnableUnitsOfMeasure);
                    searchOptions.MeasurementOptions.Label = LocalizableStrings.LabelFillingPressure;
                }

                if (barcodeScanner != null)
                {
                    // The scanner is paused before the modal opens.
                    await barcodeScanner.Pause();
                }

                var fullProductSelectionResult =
                    await navigationProvider
                        .ShowModalAsync<SelectItemResult<ProductCode>>(adapter, MobileViews.SelectProductCodeForAsset,
                            searchOptions);
                // A dismissed modal (null result) and a result with no item both count as no
                // selection.
                var productCode = fullProductSelectionResult?.Item;
                if (productCode == null)
                {
                    return (false, false, LocalizableStrings.SelectProductCodeMessage);
                }

                pressure = fullProductSelectionResult.Measurement;
                assetEntry.ProductCode = productCode;
            }

            // Requires a default location on the authentication session; Value throws
            // InvalidOperationException when it is null.
            var locationId = preferencesManager.AuthenticationSession.DefaultLocationTId.Value;
            // Unlike the map-hit path, expiration here always comes from the server, so this path
            // fails when offline.
            var expirationDateSettingResult = await SetExpirationDate(adapter, assetEntry, locationId);
            if (!expirationDateSettingResult.IsSuccess)
            {
                return (false, false, expirationDateSettingResult.ValidationMessage);
            }

            // Recorded on the action so the next asset with the same empty code and capacity takes
            // the map-hit path with this code, pressure and expiry.
            var mappedProductCode =
                CreateMappedProductCode(assetEntry, emptyProductCode, pressure, expirationDateSettingResult.DaysToExpire);

            // Called without checking ShouldValidateWorkingPressure, because the method checks
            // that option itself.
            var workingPressureValidationResult =
                await ValidateWorkingPressureIfNecessary(assetEntry, emptyProductCode, adapter);
            if (!workingPressureValidationResult.IsSuccess)
            {
                // The new mapping is dropped so a rejected choice is not reused for later assets;
                // it is new here, because an existing one would have taken the map-hit path.
                action.ProductCodeMap.Remove(mappedProductCode);

                return (false, false, workingPressureValidationResult.ValidationMessage);
            }

            return (true, false, null);
        }

        /// <summary>
        /// Failure stops at the first asset that fails; assets handled before it keep their new
        /// codes. Messages read as "tag: error" through the "{0}: {1}" template.
        /// </summary>
        private (bool isSuccess, string validationMessage) GenerateEmptyProductCodes(
            AssetEntry assetEntry)
        {
            var errorMessageTemplate = "{0}: {1}";

            if (deviceConfig.GenerateEmptyProductCodeUsingAssetFamily)
            {
                // For a container, only the assets inside it receive codes, not the container
                // entry itself.
                if (assetEntry is ContainerEntry container)
                {
                    foreach (var assetInContainer in container.AssetsInContainer)
                    {
                        var (succeeded, productCode, errorMessage) = emptyProductCodeGenerator.GenerateEmptyProductCode(action, assetInContainer);
                        if (!succeeded)
                        {
                            return (false, errorMessageTemplate.FormatUsing(assetInContainer.TagForDisplay, errorMessage));
                        }

                        assetInContainer.ProductCode = productCode;
                    }
                }
                else
                {
                    if (assetEntry.IsPack && assetEntry is PackEntry packEntry)
                    {
                        // Pack members are coded only under this reclassify setting and a mode
                        // other than ConnectedGenerateProductCodes; the pack itself is coded below
                        // in either case.
                        if (deviceConfig.ReclassifyAddedAssetsWhenNotInPacksAssetFamily
                            && deviceConfig.ReclassifyAssetActionMode != ReclassifyAssetActionModes.ConnectedGenerateProductCodes)
                        {
                            foreach (var assetInPack in packEntry.AssetsInPack)
                            {
                                var (succeeded, productCode, errorMessage) = emptyProductCodeGenerator.GenerateEmptyProductCode(action, assetInPack);
                                if (!succeeded)
                                {
                                    return (false, errorMessageTemplate.FormatUsing(assetInPack.TagForDisplay, errorMessage));
                                }

                                assetInPack.ProductCode = productCode;
                            }

                            packEntry.AssetsInPack.ForEach(assetInPack =>
                            {
                                assetInPack.EnteredAt = DateTime.UtcNow;
                                // Compared by AssetId, so a member already on the action is not
                                // added twice, though its EnteredAt is still updated.
                                if (action.Assets.All(assetOnAction => assetOnAction.AssetId != assetInPack.AssetId))
                                {
                                    action.AddAsset(assetInPack);
                                }
                            });
                        }
                    }

                    // Also reached for packs, after their members have been handled.
                    var (isGenerated, generatedProductCode, generationErrorMessage) = emptyProductCodeGenerator.GenerateEmptyProductCode(action, assetEntry);
                    if (!isGenerated)
                    {
                        return (false, errorMessageTemplate.FormatUsing(assetEntry.TagForDisplay, generationErrorMessage));
                    }

                    assetEntry.ProductCode = generatedProductCode;
                }
            }

            return (true, null);
        }

        private ProductCodeMapValue GetMappedProductCode(AssetEntry assetEntry, ProductCode emptyProductCode)
        {
            var capacity = GetCapacityCai(assetEntry);
            return GetMappedProductCode(capacity, emptyProductCode);
        }

        /// <summary>
        /// Capacities compare by id through null-conditional access, so two null capacities match;
        /// with capacity disabled, the lookup is by empty code alone. SingleOrDefault throws
        /// InvalidOperationException on more than one match, which CreateMappedProductCode avoids
        /// by reusing an existing entry.
        /// </summary>
        private ProductCodeMapValue GetMappedProductCode(CustomAssetInfoOption selectedCapacity, ProductCode emptyProductCode)
        {
            return action
                .ProductCodeMap
                .SingleOrDefault(map => map.EmptyProductCode.Id == emptyProductCode.Id
                    && map.Capacity?.Id == selectedCapacity?.Id);
        }

        /// <summary>
        /// Success is returned for every case where a check is impossible or disabled. Only a
        /// missing working pressure or a filling pressure above it leads to the warning or failure
        /// path.
        /// </summary>
        private async Task<(bool IsSuccess, string ValidationMessage)> ValidateWorkingPressureIfNecessary(AssetEntry assetEntry, ProductCode emptyProductCode, IAdapter adapter)
        {
            if (!action.FullProductCodeAssignmentOptions.ShouldValidateWorkingPressure)
            {
                return (IsSuccess: true, ValidationMessage: null);
            }

            if (!deviceConfig.ValidateWorkingPressureDuringRackFill)
            {
                // We shouldn't validate working pressure for this device so return success.
                return (IsSuccess: true, ValidationMessage: null);
            }

            var mappedProductCode = GetMappedProductCode(assetEntry, emptyProductCode);
            if (mappedProductCode == null)
            {
                // No mapping exists for this product code, so there is nothing to validate.
                return (IsSuccess: true, ValidationMessage: null);
            }

            if (mappedProductCode.Pressure == null)
            {
                // We haven't collected pressure for this product code, so return success.
                return (IsSuccess: true, ValidationMessage: null);
            }

            // Resolved from the action and asset with shouldUseBaseValue set to false.
            var workingPressure = workingPressureResolver.GetWorkingPressure(action, assetEntry, action.AssetFamily, shouldUseBaseValue: false);
            if (workingPressure == null)
            {
                var noPressureValidationMessage = assetEntry.DisplayName + ": " + LocalizableStrings.WorkingPressureNotSet;
                return await ValidateWorkingPressureWithWarning(noPressureValidationMessage, adapter);
            }

            // The filling pressure is converted into the working pressure's unit, so the
            // comparison is in one unit. Without units of measure, raw values are compared.
            var fillingPressure = deviceConfig.EnableUnitsOfMeasure
                ? unitOfMeasureConverterService.ConvertValueToDifferentUnitOfMeasure(mappedProductCode.Pressure.UnitOfMeasure.Id, mappedProductCode.Pressure.Value, workingPressure.UnitOfMeasure.Id)
                : mappedProductCode.Pressure.Value;

            // Equal values pass. With a working pressure of 300 and a filling pressure of 200 this
            // passes; with a filling pressure of 310 it goes to the warning.
            if (workingPressure.Value >= fillingPressure)
            {
                return (IsSuccess: true, ValidationMessage: null);
            }

            var pressureValidationMessage = assetEntry.DisplayName + ": " + LocalizableStrings.FillingPressureExceedsWorkingPressure.FormatUsing(
                fillingPressure,
                workingPressure.Value,
                workingPressure.UnitOfMeasure.Code);

            return await ValidateWorkingPressureWithWarning(pressureValidationMessage, adapter);
        }

        /// <summary>
        /// Turns a pressure problem into a hard failure or, when only warnings are configured, into
        /// a confirmation the user can accept.
        /// </summary>
        private async Task<(bool IsSuccess, string ValidationMessage)> ValidateWorkingPressureWithWarning(string validationMessage, IAdapter adapter)
        {
            if (!deviceConfig.ShowOnlyWarningForFillPressureValidation)
            {
                // We're supposed to show the validation, not a warning
                return (IsSuccess: false, ValidationMessage: validationMessage);
            }

            var fillPressureWarningMessage = validationMessage
                + Environment.NewLine
                + LocalizableStrings.WouldLikeToContinue;

            var shouldFillBelowWorkingPressure = await adapter.ConfirmAsync(
                LocalizableStrings.AssetOverfilledTitle,
                fillPressureWarningMessage,
                LocalizableStrings.FillAsset,
                LocalizableStrings.Cancel);
            if (shouldFillBelowWorkingPressure)
            {
                // The user chose to fill anyway, so return success.
                return (IsSuccess: true, ValidationMessage: null);
            }

            // An empty message rather than null, so the caller still reports failure after the
            // user cancels.
            return (IsSuccess: false, ValidationMessage: string.Empty);
        }

        private CustomAssetInfoOption GetCapacityCai(AssetEntry assetEntry)
        {
            if (!deviceConfig.UseCapacityInProductCodeSelection)
            {
                return null;
            }

            // Capacity is read from the Capacity custom asset info; without
            // UseCapacityInProductCodeSelection capacity is null and mappings ignore it.
            return customAssetInfoResolver.GetOption(action, assetEntry, CustomAssetInfoTypeIds.Capacity);
        }

        /// <summary>
        /// Loads the code's expiration for the location through the server, sets ExpDate when days
        /// are given and returns the days so they can be stored on the mapping.
        /// </summary>
        private async Task<(bool IsSuccess, string ValidationMessage, int? DaysToExpire)> SetExpirationDate(IAdapter adapter, AssetEntry assetEntry, int locationId)
        {
            if (networkStatusProvider.IsOffline)
            {
                return (IsSuccess: false, ValidationMessage: LocalizableStrings.UnableToAddAssetOffline, DaysToExpire: null);
            }

            var productCodeExpirationResult = await adapter.ShowProgressIndicatorFor(async () =>
                await classificationsService.GetProductCodeExpiration(assetEntry.ProductCode.Id, locationId));
            if (productCodeExpirationResult.IsInvalid)
            {
                return (IsSuccess: false, ValidationMessage: LocalizableStrings.ServerErrorMessage, DaysToExpire: null);
            }

            // Without this setting, an unsuccessful expiration result is ignored and any
            // DaysToExpire it carries is still applied.
            if (deviceConfig.RequireExpirationDateSettingsForProductCodesDuringFill)
            {
                if (!productCodeExpirationResult.Data.Success)
                {
                    return (IsSuccess: false, ValidationMessage: productCodeExpirationResult.Data.ErrorMessage, DaysToExpire: null);
                }
            }

            if (productCodeExpirationResult.Data.DaysToExpire != null)
            {
                assetEntry.ExpDate = DateTime.Now.AddDays(productCodeExpirationResult.Data.DaysToExpire.Value);
            }

            return (IsSuccess: true, ValidationMessage: null, DaysToExpire: productCodeExpirationResult.Data.DaysToExpire);
        }

        /// <summary>
        /// An existing mapping is returned as it is; its pressure, full code and days are not
        /// updated from the arguments.
        /// </summary>
        private ProductCodeMapValue CreateMappedProductCode(AssetEntry assetEntry, ProductCode emptyProductCode, Measurement pressure, int? daysToExpire)
        {
            var capacity = GetCapacityCai(assetEntry);
            var existingMapping = GetMappedProductCode(capacity, emptyProductCode);
            if (existingMapping != null)
            {
                return existingMapping;
            }

            var productCodeMapValue = new ProductCodeMapValue
            {
                EmptyProductCode = emptyProductCode,
                Capacity = capacity,
                FullProductCode = assetEntry.ProductCode,
                Pressure = pressure,
                DaysToExpire = daysToExpire
            };

            action.ProductCodeMap.Add(productCodeMapValue);

            return productCodeMapValue;
        }
    }
}
