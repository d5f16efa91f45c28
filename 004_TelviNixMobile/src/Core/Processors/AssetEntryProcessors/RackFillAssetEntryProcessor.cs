/*
 * Handles rack fill entries by customizing three steps of the fill flow: assigning the asset's
 * product code, collecting a measurement, and collecting custom asset info. Every dependency is
 * resolved from the IoC container once, in the constructor. All three steps read the current
 * action through the FillAction property, so they depend on that action being a fill action when
 * they run. Each step returns false to stop the entry and true to let it go on, and it shows its
 * own error before returning false.
 */
using TelviNix.Mobile.Core.ProductCodeGeneration;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Core.UI.Services;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors
{
    public class RackFillAssetEntryProcessor : FillAssetEntryProcessor
    {
        private readonly INavigationProvider navigationProvider;
        private readonly DeviceConfig deviceConfig;
        private readonly EmptyProductCodeGenerator emptyProductCodeGenerator;
        private readonly MatchesNextProductCodeSpecification matchesNextProductCodeSpecification;

        private readonly ICustomInfoRepository customInfoRepository;
        private readonly ICustomAssetInfoTypeRepository customAssetInfoTypeRepository;
        private readonly IUnitOfMeasureRepository unitOfMeasureRepository;

        private readonly IMeasurementCollector measurementCollector;

        public RackFillAssetEntryProcessor()
        {
            navigationProvider = IoC.Resolve<INavigationProvider>();
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            emptyProductCodeGenerator = IoC.Resolve<EmptyProductCodeGenerator>();
            matchesNextProductCodeSpecification = IoC.Resolve<MatchesNextProductCodeSpecification>();

            customInfoRepository = IoC.Resolve<ICustomInfoRepository>();
            customAssetInfoTypeRepository = IoC.Resolve<ICustomAssetInfoTypeRepository>();
            unitOfMeasureRepository = IoC.Resolve<IUnitOfMeasureRepository>();

            measurementCollector = IoC.Resolve<IMeasurementCollector>();
        }

        public override RfidScanAcceptance? AcceptRfidScansOverride => RfidScanAcceptance.SingleScanOnly;

        /// <summary>
        /// Read again from AppData.CurrentAction on every access rather than stored, so each call
        /// sees the action that is current at that moment.
        /// </summary>
        private static FillAction FillAction => AppData.CurrentAction.CastAs<FillAction>();

        /// <summary>
        /// Builds the product code in up to three stages: an optional generated empty code,
        /// full-code assignment, and a final check against the next-product-code specification. A
        /// failure at any stage shows a message and ends the method with false.
        /// </summary>
        protected override async Task<bool> AssignProductCode(IAdapter adapter, ItemEntryResult itemEntryResult, IBarcodeScanner barcodeScanner)
        {
            // When both device flags are off, no code is assigned at all, and the entry still
            // counts as a success.
            if (!deviceConfig.EnableSelectionOfProductCodeInContainerFill && !deviceConfig.GenerateEmptyProductCodeUsingAssetFamily)
                return true;

            // The empty code is generated only under the asset-family flag. With only the
            // selection flag on, the flow goes straight to full-code assignment.
            if (deviceConfig.GenerateEmptyProductCodeUsingAssetFamily)
            {
                var (success, pCode, errorMessage) = emptyProductCodeGenerator.GenerateEmptyProductCode(FillAction, itemEntryResult.Asset);
                if (!success)
                {
                    await adapter.ShowErrorMessageAsync(LocalizableStrings.SendSupportScreenshotMessage + errorMessage, LocalizableStrings.SendToSupportTitle);
                    return false;
                }

                itemEntryResult.Asset.ProductCode = pCode;
            }

            // Runs whenever either flag is on. The tuple says whether it succeeded, whether the
            // failure is a full-code error, and what message goes with it.
            var (iSuccess, isFullPCodeError, fullPCodeErrorMessage) = await new FullProductCodeAssignmentService(FillAction).AssignFullProductCode(adapter, itemEntryResult.Asset, barcodeScanner);
            if (!iSuccess)
            {
                // Full-code errors are shown with the support-screenshot prefix. Any other failure
                // is shown only when it has a message, so a failure with an empty message returns
                // false without showing anything.
                if (isFullPCodeError)
                    await adapter.ShowErrorMessageAsync(LocalizableStrings.SendSupportScreenshotMessage + fullPCodeErrorMessage, LocalizableStrings.SendToSupportTitle);
                else if (fullPCodeErrorMessage.HasValue())
                    await adapter.ShowErrorMessageAsync(fullPCodeErrorMessage, LocalizableStrings.InvalidEntry);
                return false;
            }

            // This check runs last, on the code the asset holds after the earlier stages.
            var result = matchesNextProductCodeSpecification.IsSatisfiedBy(itemEntryResult.Asset);
            if (result.IsInvalid)
            {
                await adapter.ShowErrorMessageAsync(result.ErrorMessage, LocalizableStrings.InvalidEntry);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Passes the fill-by method of the current fill action, so the collector measures the way
        /// the action is set up to fill.
        /// </summary>
        protected override async Task<bool> CollectMeasurement(IAdapter adapter, ItemEntryResult itemEntryResult, IBarcodeScanner barcodeScanner)
            => await measurementCollector.CollectAsync(adapter, itemEntryResult.Asset, barcodeScanner, FillAction.GetFillByMethod());

        protected override async Task<bool> CollectCustomAssetInfo(IAdapter adapter, ItemEntryResult itemEntryResult, IBarcodeScanner barcodeScanner)
        {
            // The Value of each returned custom info holds a custom asset info type id, stored as
            // text.
            var fillCustomInfos = customInfoRepository.GetByItemIdAndTypeId(FillAction.AssetFamily.Id, CustomInfo.KnownTypes.FillCustomAssetInfoTypes);
            // If no fill custom infos are configured for the asset family, there is nothing to
            // collect, and the step succeeds.
            if (fillCustomInfos == null || !fillCustomInfos.Any())
                return true;

            // Values that do not parse as integers are dropped. Each request is pre-filled with
            // the asset's current value for its type, or null. For example, values "12" and "abc"
            // produce one request, for type 12.
            var caiRequestList = fillCustomInfos
                .Where(fillCustomInfo => int.TryParse(fillCustomInfo.Value, out _))
                .Select(fillCustomInfo => new CollectCustomAssetInfo
                {
                    CustomAssetInfoTypeId = int.Parse(fillCustomInfo.Value),
                    Value = itemEntryResult.Asset.GetCustomAssetInfo(int.Parse(fillCustomInfo.Value))?.Value
                })
                .ToList();

            var collectCaiOptions = new CollectCaiOptions { CustomAssetInfos = caiRequestList };

            // A null result from the secondary workflow is treated as a failure of this step.
            var collectCaiResult = await navigationProvider.StartSecondaryWorkflow<CollectCustomAssetInfoResult>(adapter, SecondaryWorkflowType.CollectCai, collectCaiOptions);
            if (collectCaiResult == null)
                return false;

            foreach (var cai in collectCaiResult.CustomAssetInfos)
            {
                // Entries with type id 0 or a null value are skipped, so they change neither the
                // asset nor the data to send.
                if (cai.CustomAssetInfoTypeId == default || cai.Value == null)
                    continue;

                itemEntryResult.Asset.UpdateOrAddCustomAssetInfoValue(cai.CustomAssetInfoTypeId, cai.Value);
                // Each value is also queued on the fill action along with the default unit of
                // measure for its type, which may be null.
                FillAction.UpdateCustomAssetInfoToSend(itemEntryResult.Asset, cai.CustomAssetInfoTypeId, cai.Value, GetDefaultUnitOfMeasureId(cai.CustomAssetInfoTypeId));
            }

            return true;
        }

        /// <summary>
        /// Returns null when the type is unknown or has no unit-of-measure type. Otherwise it
        /// returns the id of the default unit for that unit type, if one exists.
        /// </summary>
        private int? GetDefaultUnitOfMeasureId(int customAssetInfoTypeId)
        {
            var customAssetInfoType = customAssetInfoTypeRepository.Get(customAssetInfoTypeId);
            if (customAssetInfoType == null || !customAssetInfoType.UnitOfMeasureTypeId.HasValue)
                return default;

            return unitOfMeasureRepository.GetDefaultUnitOfMeasure(customAssetInfoType.UnitOfMeasureTypeId.Value)?.Id;
        }
    }
}
