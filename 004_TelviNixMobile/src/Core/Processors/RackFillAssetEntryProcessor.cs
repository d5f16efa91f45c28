/*
 * Runs the rack-fill step for one scanned asset, or for each asset inside a scanned container. For
 * each asset it may resolve an empty product code. It then maps that code to a full product code,
 * sets an expiration date and checks working pressure. Last, it collects a volume or weight when
 * the asset family's fill method asks for one. Full-code choices are cached in the current fill
 * action's ProductCodeMap, keyed by empty product code and capacity option, so later assets with
 * the same pair skip the prompt. ProcessAsync pauses the barcode scanner while dialogs are shown
 * and sets Completed to report whether every step succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using TelviNix.RestApi.Interface.Models;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Search;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Core.Messages;
using TelviNix.Mobile.Core.UnitOfMeasureConversion;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Controllers.Options;
using DataType = TelviNix.Mobile.Models.DataType;

namespace TelviNix.Mobile.Core.Processors
{
    /// <summary>
    /// Asset-entry processor for rack fills; collaborators are resolved from IoC at construction,
    /// so it needs a configured container before it is created.
    /// </summary>
    public class RackFillAssetEntryProcessor : IAssetEntryProcessor
    {
        private readonly INavigationProvider navigationProvider;
        private readonly IVibrationProvider vibrationProvider;
        private readonly IPreferencesManager preferencesManager;
        private readonly DeviceConfig deviceConfig;
        private readonly EmptyProductCodeGenerator emptyProductCodeGenerator;
        private readonly ProductCodeRepository productCodeRepository;
        private readonly ClassificationsService classificationsService;
        private readonly INetworkStatusProvider networkStatusProvider;
        private readonly CustomAssetInfoOptionsRepository customAssetInfoOptionsRepository;
        private readonly CustomAssetInfoTypeRepository customAssetInfoTypeRepository;
        private readonly UnitOfMeasureRepository unitOfMeasureRepository;
        private readonly UnitOfMeasureConverterService unitOfMeasureConverterService;

        public RackFillAssetEntryProcessor()
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();
            vibrationProvider = IoC.Resolve<IVibrationProvider>();
            preferencesManager = IoC.Resolve<IPreferencesManager> ();
            // The Current config object is read once here, and every later check in this instance
            // uses this same object.
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            emptyProductCodeGenerator = IoC.Resolve<EmptyProductCodeGenerator>();
            productCodeRepository = IoC.Resolve<ProductCodeRepository>();
            classificationsService = IoC.Resolve<ClassificationsService>();
            networkStatusProvider = IoC.Resolve<INetworkStatusProvider>();
            customAssetInfoOptionsRepository = IoC.Resolve<CustomAssetInfoOptionsRepository>();
            customAssetInfoTypeRepository = IoC.Resolve<CustomAssetInfoTypeRepository>();
            unitOfMeasureRepository = IoC.Resolve<UnitOfMeasureRepository>();
            unitOfMeasureConverterService = IoC.Resolve<UnitOfMeasureConverterService>();
        }

        /// <summary>
        /// Only one RFID scan is accepted per entry while this processor is active.
        /// </summary>
        public RfidScanAcceptance? AcceptRfidScansOverride => RfidScanAcceptance.SingleScanOnly;

        public bool Completed { get; set; }

        /// <summary>
        /// Read from AppData on every access, so the ProductCodeMap cache belongs to the current
        /// action rather than to this processor instance.
        /// </summary>
        private FillAction FillAction => AppData.CurrentAction.CastAs<FillAction>();

        /// <summary>
        /// Sets Completed to false on the first failed step and to true only when every step for
        /// every asset succeeded.
        /// </summary>
        public async Task ProcessAsync(IAdapter adapter, AssetEntryResult assetEntryResult, IBarcodeScanner barcodeScanner)
        {
            // Only barcode-scanner adapters get the scanner stopped and restarted; other adapters
            // leave it untouched.
            var barcodeScannerAdapter = adapter as IBarcodeScannerAdapter;

            try
            {
                if (barcodeScannerAdapter != null)
                {
                    barcodeScanner?.Stop();
                }

                // A container gets no product code itself; each asset in it is wrapped in its own
                // result. The first asset that fails stops the loop, while assets already handled
                // keep their changes.
                if (assetEntryResult.IsContainer)
                {
                    foreach (var containerAsset in assetEntryResult.Asset.CastAs<ContainerEntry>().AssetsInContainer)
                    {
                        var containerAssetResult = new AssetEntryResult { Asset = containerAsset };

                        if (!await AssignProductCode(adapter, containerAssetResult))
                        {
                            Completed = false;
                            return;
                        }

                        if (!await CollectMeasurement(adapter, containerAssetResult))
                        {
                            Completed = false;
                            return;
                        }
                    }

                    Completed = true;
                    return;
                }

                if (!await AssignProductCode(adapter, assetEntryResult))
                {
                    Completed = false;
                    return;
                }

                if (!await CollectMeasurement(adapter, assetEntryResult))
                {
                    Completed = false;
                    return;
                }

                Completed = true;
            }
            finally
            {
                // Runs on success, failure or exception, so the scanner is always handed back to
                // the adapter that paused it.
                if (barcodeScannerAdapter != null)
                {
                    barcodeScanner?.RequestStart(barcodeScannerAdapter);
                }
            }
        }

        /// <summary>
        /// Returns true without changes when both product-code settings are off. If either one is
        /// on, the full-code mapping below runs, whether or not a code was generated.
        /// </summary>
        private async Task<bool> AssignProductCode(IAdapter adapter, AssetEntryResult assetEntryResult)
        {
            if (!deviceConfig.EnableSelectionOfProductCodeInContainerFill && !deviceConfig.GenerateEmptyProductCodeUsingAssetFamily)
            {
                return true;
            }

            // A generated empty code replaces the asset's current product code before mapping, so
            // mapping works from the generated code.
            if (deviceConfig.GenerateEmptyProductCodeUsingAssetFamily)
            {
                var result = GenerateAndAssignProductCode(assetEntryResult.Asset);

                if (!result.Success)
                {
                    await adapter.ShowErrorMessageAsync(LocalizableStrings.SendSupportScreenshotMessage + result.ErrorMessage, LocalizableStrings.SendToSupportTitle);
                    return false;
                }
            }

            // The session's default location is passed on to the server expiration lookup.
            var locationId = preferencesManager.AuthenticationSession.DefaultLocationTId.Value;

            var fullProductCodeResult = await MapFullProductCode(adapter, assetEntryResult.Asset, locationId);
               
            if (!fullProductCodeResult.Success)
            {
                // Only the "no full product code mapped" case is critical; it gets the
                // support-screenshot prefix and title instead of the plain invalid-entry title.
                if (fullProductCodeResult.isCritical)
                {
                    await adapter.ShowErrorMessageAsync(LocalizableStrings.SendSupportScreenshotMessage + fullProductCodeResult.ErrorMessage, LocalizableStrings.SendToSupportTitle);
                }
                else
                {
                    await adapter.ShowErrorMessageAsync(fullProductCodeResult.ErrorMessage, LocalizableStrings.InvalidEntry);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Replaces the asset's empty product code with a full one, either from the action's cache
        /// or by count and selection. It returns a success flag, a critical flag and an error
        /// message.
        /// </summary>
        private async Task<(bool Success, bool isCritical, string ErrorMessage)> MapFullProductCode(IAdapter adapter, AssetEntry assetEntry, int locationId)
        {
            // A missing or invalid code fails right away and is not critical.
            if (assetEntry.ProductCode == null || !assetEntry.ProductCode.IsValid)
            {
                return (false, false, LocalizableStrings.AssetProductCodeInvalid.FormatUsing(assetEntry.DisplayName));
            }

            // Kept because assetEntry.ProductCode is overwritten with the full code below; the
            // empty code stays the cache key for lookup and validation.
            var emptyProductCode = assetEntry.ProductCode;

            var map = CheckForMappedProductCode(assetEntry, emptyProductCode);

            // Cache hit: the earlier choice is reused with no prompt and no server call. For
            // example, the first asset with empty code E and capacity C prompts; a later asset
            // with E and C gets the same full code silently.
            if (map != null)
            {
                assetEntry.ProductCode = map.FullProductCode;

                // Expiry comes from the cached day count; when none was cached, the asset's
                // existing ExpDate is left as is.
                if (map.DaysToExpire != null)
                {
                    assetEntry.ExpDate = DateTime.Now.AddDays(map.DaysToExpire.Value);
                }

                var whResult = ValidateWorkingPressure(assetEntry, emptyProductCode);

                if (!whResult.Success)
                {
                    return (false, false, whResult.ErrorMessage);
                }

                return (true, false, null);
            }

            // A missing asset family gives a null id, which is passed straight through as the
            // family filter.
            var assetFamily = FillAction.GetActionData<AssetFamily>(ActionDataType.AssetFamily);

            var fullProductCodeCount = productCodeRepository.CountProductCodes(ProductSearchTypes.ActiveFull, assetEntry.ProductCode.Id, assetFamily?.Id);

            // No active full codes for this empty code and family means nothing can be chosen;
            // this is the one critical failure.
            if (fullProductCodeCount == 0)
            {
                return (false, true, LocalizableStrings.FullProductCodeNotMapped.FormatUsing(assetEntry.ProductCode.Name));
            }

            Measurement pressure = null;

            // if there's only 1 full product available and we're not asking to collect a pressure for each full product associated we will treat the single available value as selected
            if (fullProductCodeCount == 1 && !deviceConfig.EnterFillPressurePerProductCode)
            {
                // Count and filters match the query, so Single() gets the one code. Pressure stays
                // null, so this cache entry carries no pressure and pressure validation passes for
                // it.
                var fullProductCode = productCodeRepository.GetFullProductCodesFor(assetEntry.ProductCode, assetFamily?.Id).Single();
                assetEntry.ProductCode = fullProductCode;
            }
            else
            {
                // Two or more choices, or pressure needed per code: the user picks from a filtered
                // list of active full codes.
                adapter.PlaySound(Sound.SelectionNeeded);

                var searchOptions = SearchOptions.ActiveFullProductCodes();
                searchOptions.EmptyProductCodeIdFilter = assetEntry.ProductCode.Id;
                searchOptions.AssetFamilyIdFilter = assetFamily?.Id;
                searchOptions.Label = LocalizableStrings.ViewTitleSelectFullProductCode;
                searchOptions.Data = new List<(string Label, string Text)>
                {
                    (LocalizableStrings.LabelAsset, assetEntry.DisplayName)
                };

                // Null when capacity use is off, in which case no capacity row is shown.
                var componentName = GetCapacityCai(assetEntry)?.DisplayName;

                if (componentName.HasValue())
                {
                    searchOptions.Data.Add((LocalizableStrings.LabelCapacity, componentName));
                }

                var fillBy = FillAction.GetActionData<AssetFamily>(ActionDataType.AssetFamily).GetFillByMethod();

                // A filling pressure is asked for alongside the choice only when per-code pressure
                // is on and the family fills by "Pressure"; otherwise the measurement is null.
                if (deviceConfig.EnterFillPressurePerProductCode && fillBy == "Pressure")
                {
                    searchOptions.MeasurementOptions = CollectMeasurementOptions.Pressure(deviceConfig.EnableUnitsOfMeasure);
                    searchOptions.MeasurementOptions.Label = LocalizableStrings.LabelFillingPressure;
                }

                var productCodeResult = await navigationProvider.ShowModalAsync<SelectItemResult<ProductCode>>(adapter, MobileViews.SelectProductCodeForAsset, searchOptions);

                var productCode = productCodeResult?.Item;

                // A cancelled or empty selection fails without being critical, and no cache entry
                // is made.
                if (productCode == null)
                {
                    return (false, false, LocalizableStrings.SelectProductCodeMessage);
                }

                pressure = productCodeResult.Measurement;
                assetEntry.ProductCode = productCode;
            }

            // Exp Date would need to be reset in case someone goes back to pick another Full PC
            var expDateResult = await SetExpirationDate(adapter, assetEntry, locationId);
            // Expiry failure returns before the cache entry is made, so the next asset with the
            // same pair is prompted again.
            if (!expDateResult.Success)
            {
                return (false, false, expDateResult.ErrorMessage);
            }

            // Added before validation because ValidateWorkingPressure reads the pressure back
            // through the cache lookup.
            var mappedProductCode = CreateMappedProductCode(assetEntry, emptyProductCode, pressure, expDateResult.DaysToExpire);
                
            var result = ValidateWorkingPressure(assetEntry, emptyProductCode);
               
            if (!result.Success)
            {
                // Removing the entry on failure keeps a failing choice from being reused silently
                // for later assets.
                RemoveMappedProductCode(mappedProductCode);
                return (false, false, result.ErrorMessage);
            }

            return (true, false, null);
        }

        /// <summary>
        /// Matches on empty-code id and capacity id. When capacity use is off, both sides are null
        /// and match, so the key reduces to the empty code alone.
        /// </summary>
        private ProductCodeMapValue CheckForMappedProductCode(AssetEntry assetEntry, ProductCode emptyProductCode)
        {
            var capacityCai = GetCapacityCai(assetEntry);

            // SingleOrDefault expects at most one entry per pair; this class adds an entry only
            // after a lookup for that pair returned null.
            return FillAction.ProductCodeMap.SingleOrDefault(map => map.EmptyProductCode.Id == emptyProductCode.Id && map.Capacity?.Id == capacityCai?.Id);
        }

        private void RemoveMappedProductCode(ProductCodeMapValue value)
        {
            FillAction.ProductCodeMap.Remove(value);
        }

        private ProductCodeMapValue CreateMappedProductCode(AssetEntry assetEntry, ProductCode emptyProductCode, Measurement pressure, int? daysToExpire)
        {
            var capacityCai = GetCapacityCai(assetEntry);

            // Records the choice along with its pressure and expiry days, so a cache hit can
            // restore both without asking again.
            var map = new ProductCodeMapValue
            {
                EmptyProductCode = emptyProductCode,
                Capacity = capacityCai,
                FullProductCode = assetEntry.ProductCode,
                Pressure = pressure,
                DaysToExpire = daysToExpire
            };

            FillAction.ProductCodeMap.Add(map);

            return map;
        }

        /// <summary>
        /// The generator yields a code name, which must match an active product code in the local
        /// repository. An unknown name fails with that name in the message.
        /// </summary>
        private (bool Success, string ErrorMessage) GenerateAndAssignProductCode(AssetEntry assetEntry)
        {
            var (success, emptyProductCodeName, errorMessage) = emptyProductCodeGenerator.Generate(FillAction, assetEntry);

            if (!success)
            {
                return (false, errorMessage);
            }

            var productCode = productCodeRepository.GetByName(emptyProductCodeName, ProductSearchTypes.ActiveProductCodes);

            if(productCode == null)
            {
                return (false, LocalizableStrings.EmptyProductCodeNotFound.FormatUsing(emptyProductCodeName));
            }

            assetEntry.ProductCode = productCode;

            return (true, null);
        }

        /// <summary>
        /// Asks the server for the full code's expiry at the given location, so it fails at once
        /// while offline.
        /// </summary>
        private async Task<(bool Success, string ErrorMessage, int? DaysToExpire)> SetExpirationDate(IAdapter adapter, AssetEntry assetEntry, int locationId)
        {
            if (networkStatusProvider.IsOffline)
            {
                return (false, LocalizableStrings.UnableToAddAssetOffline, null);
            }

            try
            {
                // The progress indicator is dismissed in finally, even when the call throws.
                adapter.ShowProgressIndicator();

                var response = await classificationsService.GetProductCodeExpiration(assetEntry.ProductCode.Id, locationId);

                if (response.IsInvalid)
                {
                    return (false, LocalizableStrings.ServerErrorMessage, null);
                }

                // An unsuccessful expiry result is fatal only when the device config requires
                // expiry settings; otherwise it is accepted with whatever DaysToExpire it holds.
                if (deviceConfig.RequireExpirationDateSettingsForProductCodesDuringFill && !response.Data.Success)
                {
                    return (false, response.Data.ErrorMessage, null);
                }

                // For example, 30 days sets ExpDate to now plus 30 days, and 30 is returned for
                // caching.
                if (response.Data.DaysToExpire != null)
                {
                    assetEntry.ExpDate = DateTime.Now.AddDays(response.Data.DaysToExpire.Value);
                }

                return (true, null, response.Data.DaysToExpire);
            }
            finally
            {
                adapter.DismissProgressIndicator();
            }
        }

        /// <summary>
        /// Passes when validation is off, when the pair has no cache entry, or when the entry has
        /// no pressure. Otherwise the asset's working pressure must be at least the filling
        /// pressure.
        /// </summary>
        private (bool Success, string ErrorMessage) ValidateWorkingPressure(AssetEntry assetEntry, ProductCode emptyProductCode)
        {
            if (!deviceConfig.ValidateWorkingPressureDuringRackFill)
            {
                return (true, null);
            }

            var map = CheckForMappedProductCode(assetEntry, emptyProductCode);

            if (map == null)
            {
                return (true, null);
            }

            if (map.Pressure == null)
            {
                return (true, null);
            }

            var assetWp = GetWorkingPressure(assetEntry);

            // A stored filling pressure with no readable working pressure on the asset is a
            // failure, not a pass.
            if (assetWp == null)
            {
                return (false, LocalizableStrings.WorkingPressureNotSet);
            }

            // With units on, the filling pressure is converted into the asset's working-pressure
            // unit; with units off, raw numbers are compared whatever their units.
            var fillingPressure = deviceConfig.EnableUnitsOfMeasure ? unitOfMeasureConverterService.ConvertValueToDifferentUnitOfMeasure(map.Pressure.UnitOfMeasure.Id,
                map.Pressure.Value, assetWp.UnitOfMeasure.Id) : map.Pressure.Value;

            // Equal values pass. For example, a converted filling pressure of 200 against a
            // working pressure of 230 passes, while 250 fails and the message shows 250, 230 and
            // the unit code.
            if (assetWp.Value >= fillingPressure)
            {
                return (true, null);
            }

            return (false, LocalizableStrings.FillingPressureExceedsWorkingPressure.FormatUsing(fillingPressure, assetWp.Value, assetWp.UnitOfMeasure.Code));
        }

        private Measurement GetWorkingPressure(AssetEntry assetEntry)
        {
            // The working pressure value is either a plain number or a key into an option list,
            // depending on the type's data type.
            var wp = assetEntry.CustomAssetInfoProperties?.FirstOrDefault(c => c.TypeId == CustomAssetInfoTypeIds.WorkingPressure);

            if (wp == null)
            {
                return null;
            }

            // Assumes the working pressure type definition exists locally whenever an asset carries
            // a working pressure value.
            var wpCaiType = customAssetInfoTypeRepository.Get(CustomAssetInfoTypeIds.WorkingPressure);

            // For non-option-list types the stored value is parsed with invariant culture; text
            // that does not parse gives null.
            if (wpCaiType.DataType != DataType.OptionList)
            {
                var wpValue = wp.Value.ToInvariantNullableDecimal();

                if (wpValue != null)
                {
                    return new Measurement
                    {
                        Value = wpValue.Value,
                        UnitOfMeasure = GetUomOrDefault(wp)
                    };
                }
                
                return null;
            }

            // For option lists, the stored value is looked up as an option and its ValueToStore is
            // parsed; a missing option or an unparsable value gives null.
            var caiOption = GetCaiOption(assetEntry, CustomAssetInfoTypeIds.WorkingPressure);

            if (caiOption == null)
            {
                return null;
            }

            var wpDecimalValue = caiOption.ValueToStore.ToInvariantNullableDecimal();

            if (wpDecimalValue.DoesNotHaveValue())
            {
                return null;
            }

            return new Measurement
            {
                Value = wpDecimalValue.Value,
                UnitOfMeasure = GetUomOrDefault(wp)
            };
        }

        /// <summary>
        /// Uses the property's own unit when its id resolves. Otherwise, and when there is no id,
        /// it falls back to the repository default for the argument passed.
        /// </summary>
        private UnitOfMeasure GetUomOrDefault(CustomAssetInfo cai)
        {
            if (cai.UnitOfMeasureId != null)
            {
                var uom = unitOfMeasureRepository.Get(cai.UnitOfMeasureId.Value);

                if (uom != null)
                {
                    return uom;
                }
            }

            return unitOfMeasureRepository.GetDefaultUnitOfMeasure(3);
        }

        /// <summary>
        /// Returning null here both removes capacity from the cache key and hides the capacity row
        /// in the selection view.
        /// </summary>
        private CustomAssetInfoOption GetCapacityCai(AssetEntry assetEntry)
        {
            if (!deviceConfig.UseCapacityInProductCodeSelection)
            {
                return null;
            }

            // The capacity option is only part of map matching and selection when
            // the device config turns capacity on.
            return GetCaiOption(assetEntry, CustomAssetInfoTypeIds.Capacity);
        }

        /// <summary>
        /// Uses the first property of the given type; a missing or empty value gives null.
        /// Otherwise the repository lookup by type and value decides, and it may return null.
        /// </summary>
        private CustomAssetInfoOption GetCaiOption(AssetEntry assetEntry, int typeId)
        {
            var cai = assetEntry.CustomAssetInfoProperties?.FirstOrDefault(c => c.TypeId == typeId);

            if (cai == null || cai.Value.DoesNotHaveValue())
            {
                return null;
            }

            return customAssetInfoOptionsRepository.GetByValue(cai.TypeId, cai.Value);
        }

        /// <summary>
        /// Reads the family's fill method. An empty value needs nothing, and any method other than
        /// "Variable Volume" or "Variable Weight" also returns true with no prompt.
        /// </summary>
        private async Task<bool> CollectMeasurement(IAdapter adapter, AssetEntryResult assetEntryResult)
        {
            var fillBy = FillAction.GetActionData<AssetFamily>(ActionDataType.AssetFamily).GetFillByMethod();

            if (fillBy.DoesNotHaveValue())
            {
                return true;
            }

            if (fillBy == "Variable Volume")
            {
                adapter.PlaySound(Sound.SelectionNeeded);
                vibrationProvider.VibrateSelectionNeeded();

                var options = CollectMeasurementOptions.Volume(deviceConfig.EnableUnitsOfMeasure);
                options.Data = new List<(string Label, string Text)> { (LocalizableStrings.LabelAsset, assetEntryResult.Asset.DisplayName) };

                var measurement = await navigationProvider.ShowModalAsync<Measurement>(adapter, MobileViews.CollectMeasurement, options);

                // The measurement is stored on Volume; a cancelled dialog shows a
                // required-measurement error and fails the asset.
                if (measurement != null)
                {
                    assetEntryResult.Asset.Volume = measurement;
                }
                else
                {
                    await adapter.ShowErrorMessageAsync(LocalizableStrings.MeasurementRequired, LocalizableStrings.MeasurementRequiredTitle);
                    return false;
                }
            }
            else if (fillBy == "Variable Weight")
            {
                adapter.PlaySound(Sound.SelectionNeeded);
                vibrationProvider.VibrateSelectionNeeded();

                var options = CollectMeasurementOptions.Weight(deviceConfig.EnableUnitsOfMeasure);
                options.Data = new List<(string Label, string Text)> { (LocalizableStrings.LabelAsset, assetEntryResult.Asset.DisplayName) };

                var measurement = await navigationProvider.ShowModalAsync<Measurement>(adapter, MobileViews.CollectMeasurement, options);

                // The measurement is stored on Weight; a cancelled dialog fails the same way as
                // for volume.
                if (measurement != null)
                {
                    assetEntryResult.Asset.Weight = measurement;
                }
                else
                {
                    await adapter.ShowErrorMessageAsync(LocalizableStrings.MeasurementRequired, LocalizableStrings.MeasurementRequiredTitle);
                    return false;
                }
            }

            return true;
        }
    }
}
