/*
 * Runs the vendor-receive steps for one scanned asset and returns false as soon as a step fails or
 * is cancelled. With receiving set to None it accepts every asset, and it rejects containers with
 * an error. Under generated product codes, unknown assets pass straight through. Under online
 * lookup, unknown assets go through a secondary workflow that can fill in their tag and serial
 * number. Generated product code mode then assigns a full product code through a factory-made
 * service, and the device config may also require a measurement from the collector.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Core.ProductCodeGeneration;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Core.UI.Services;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;

namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors;

public class VendorReceiveAssetEntryProcessor : IAssetEntryProcessor
{
    private readonly DeviceConfig deviceConfig;
    private readonly IFullProductCodeAssignmentServiceFactory fullProductCodeAssignmentServiceFactory;
    private readonly IMeasurementCollector measurementCollector;
    private readonly INavigationProvider navigationProvider;

    public VendorReceiveAssetEntryProcessor()
    {
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        fullProductCodeAssignmentServiceFactory = IoC.Resolve<IFullProductCodeAssignmentServiceFactory>();
        measurementCollector = IoC.Resolve<IMeasurementCollector>();
        navigationProvider = IoC.Resolve<INavigationProvider>();
    }

    public RfidScanAcceptance? AcceptRfidScansOverride => RfidScanAcceptance.SingleScanOnly;

    public async Task<bool> ProcessAsync(AssetEntryProcessorParameters parameters)
    {
        return await ProcessAsync(parameters.Adapter, parameters.ItemEntryResult, parameters.BarcodeScanner);
    }

    private async Task<bool> ProcessAsync(IAdapter adapter, ItemEntryResult itemEntryResult, IBarcodeScanner? barcodeScanner)
    {
        if (deviceConfig.VendorReceiveType == VendorReceiveTypes.None)
        {
            return true;
        }

        var assetEntry = itemEntryResult.Asset;
        // Containers fail before any other step, so their contents are not processed here.
        if (assetEntry is ContainerEntry)
        {
            await adapter.ShowErrorMessageAsync(LocalizableStrings.ThirdPartyFillNotSupportedForContainers);
            return false;
        }

        // In this mode unknown assets skip product code assignment and volume collection.
        if (deviceConfig.VendorReceiveType == VendorReceiveTypes.GeneratedProductCode &&
            assetEntry.IsUnknownAsset())
        {
            return true;
        }

        // True only for unknown assets under NormalWithOnlineLookup, as decided by
        // RequiresUnknownAssetInfo.
        if (ShouldCollectUnknownAssetInfo(assetEntry))
        {
            if (!await CollectUnknownAssetInfo(adapter, assetEntry))
            {
                return false;
            }
        }

        if (deviceConfig.VendorReceiveType == VendorReceiveTypes.GeneratedProductCode)
        {
            if (!await AssignFullProductCode(adapter, assetEntry, barcodeScanner))
            {
                return false;
            }
        }

        if (deviceConfig.ReceiveFromVendorCollectVolume &&
            !await measurementCollector.CollectAsync(adapter, assetEntry, barcodeScanner, CurrentAction?.GetFillByMethod()))
        {
            return false;
        }

        return true;
    }

    private bool ShouldCollectUnknownAssetInfo(AssetEntry assetEntry)
    {
        return assetEntry.IsUnknownAsset() &&
               deviceConfig.VendorReceiveType.RequiresUnknownAssetInfo();
    }

    private async Task<bool> CollectUnknownAssetInfo(IAdapter adapter, AssetEntry assetEntry)
    {
        // Whether a serial number is asked for follows ReceiveFromVendorCollectSerialNumber.
        var options = CollectUnknownAssetInfoOptions.CreateFor(assetEntry, deviceConfig.ReceiveFromVendorCollectSerialNumber);

        var result = await navigationProvider.StartSecondaryWorkflow<AssetPropertyInfoResult>(
            adapter,
            SecondaryWorkflowType.CollectUnknownAssetInfo,
            options);

        // A null workflow result shows the cancellation toast and leaves the asset unadded.
        if (result is null)
        {
            adapter.ShowToast(LocalizableStrings.AssetAdditionCancelled);
            return false;
        }

        // Tag and serial number overwrite the asset only when the workflow supplied them, so
        // existing values survive empty answers.
        if (result.Tag != null)
        {
            assetEntry.Tag = result.Tag;
        }

        if (result.SerialNumber.HasValue())
        {
            assetEntry.SerialNumber = result.SerialNumber;
        }

        return true;
    }

    /// <summary>
    /// Null when the current action is not a VendorReceiveAction.
    /// </summary>
    private static VendorReceiveAction? CurrentAction => AppData.CurrentAction as VendorReceiveAction;

    private async Task<bool> AssignFullProductCode(IAdapter adapter, AssetEntry assetEntry, IBarcodeScanner? barcodeScanner)
    {
        if (AppData.CurrentAction is IAssignsFullProductCodes action)
        {
            // A new assignment service is created on each call for the current action.
            var result = await fullProductCodeAssignmentServiceFactory.Create(action).AssignFullProductCode(adapter, assetEntry, barcodeScanner);

            if (!result.success)
            {
                // Support errors show a prefixed message under the support title. Otherwise a
                // message is shown only if one is present, so a failure without a message shows
                // nothing.
                if (result.sendToSupport)
                {
                    await adapter.ShowErrorMessageAsync(LocalizableStrings.SendSupportScreenshotMessage + result.message, LocalizableStrings.SendToSupportTitle);
                } else if (result.message.HasValue())
                {
                    await adapter.ShowErrorMessageAsync(result.message!, LocalizableStrings.AssetNotAdded);
                }
            }

            return result.success;
        }

        // Fails without showing any message when the current action cannot assign full product
        // codes.
        return false;

    }
}
