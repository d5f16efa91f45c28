/*
 * Drives an asset search screen that takes one asset from a hardware scan, a modal scan view or a
 * manual key-in view, and passes its tag and serial number to the component controller to run the
 * search. ConfigureAdapter creates that component controller after the base initialization, so
 * every path that uses componentController depends on InitializeAsync having reached that point.
 * If the user prefers a hardware scanner, the screen shows a prompt and waits. Otherwise it opens
 * the scan view at once. Both modal entry and hardware scans check connectivity first and offer a
 * retry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Messages;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Data.Repositories.Reference;

namespace TelviNix.Mobile.UI.Controllers;

public class AssetSearchController : BaseAssetSearchController<
                                                            IAssetSearchAdapter,
                                                            AssetSearchAction,
                                                            AssetSearchComponentController,
                                                            AssetSearchController>
{
    private readonly INavigationProvider navigationProvider;
    private readonly IPreferencesManager preferencesManager;
    private readonly AssetEntryValidator assetEntryValidator;
    private AssetSearchComponentController componentController;
    private readonly DeviceConfig deviceConfig;
    private bool lookupInProgress;

    public AssetSearchController(IAssetSearchAdapter adapter)
        : base(adapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
        preferencesManager = IoC.Resolve<IPreferencesManager>();
        assetEntryValidator = IoC.Resolve<AssetEntryValidator>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        Adapter.AcceptRfidScans = RfidScanAcceptance.SingleScanOnly;
        await base.InitializeAsync();

        ConfigureAdapter();
        if (preferencesManager.PrefersHardwareScanner)
        {
            // componentController is non-null here only because ConfigureAdapter ran on the line
            // before.
            componentController.SetMessage(LocalizableStrings.ScanNowMessage);
        }
        else
        {
            var options = AssetEntryOptions;
            // AssetEntryOptions builds a new object on each read. Setting ShouldCancelParent
            // therefore affects only this first automatic scan, not later Scan or KeyIn calls.
            options.ShouldCancelParent = true;
            await ScanWith(options);
        }
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();
        // A feature toggle picks how a cancelled scan closes this screen: the adapter dismisses
        // its modal directly, or the navigation provider finishes the action. The handler is
        // registered on every refresh.
        if (IoC.Resolve<SettingsRepository>().GetFeatureToggles().UseLegacyiOSModalDismissalBehavior)
        {
            IoC.Resolve<MessageQueue>().Consume<CancelScanShouldCloseParentMessage>(m => Adapter.DismissModal());
        }
        else
        {
            IoC.Resolve<MessageQueue>().Consume<CancelScanShouldCloseParentMessage>(m => navigationProvider.FinishAction(Adapter));
        }
    }

    /// <summary>
    /// Each read returns a fresh options object with these settings: at most one asset, local
    /// lookup and no asset alerts. The key-in mode is barcode only when the device config limits
    /// wireless lookup to tags; otherwise it is barcode and serial.
    /// </summary>
    private AssetsEntryOptions AssetEntryOptions => new AssetsEntryOptions
    {
        MaxEntryQuantity = 1,
        PreferredKeyInMode = deviceConfig.UseOnlyTagForWirelessLookup ? KeyInMode.BarcodeOnly : KeyInMode.BarcodeAndSerial,
        LookupType = LookupTypes.Local,
        SkipAssetAlerts = true
    };

    private void ConfigureAdapter()
    {
        componentController = new AssetSearchComponentController(Adapter.AssetSearchComponent, Adapter);
        componentController.Initialize();

        Adapter.Scan = async () => await ScanWith(AssetEntryOptions);
        Adapter.KeyIn = KeyIn;
    }

    private async Task KeyIn()
    {
        await GetAssetsUsing(MobileViews.ManualAssetEntry, AssetEntryOptions);
    }

    private async Task ScanWith(AssetsEntryOptions scanAssetsOptions)
    {
        await GetAssetsUsing(MobileViews.ScanAssets, scanAssetsOptions);
    }

    public override async Task GetAssetsUsing(MobileViews inputView, AssetsEntryOptions scanAssetsOptions)
    {
        if (IsOffline())
        {
            // Choosing Retry calls this method again with the same arguments, so the prompt
            // repeats for as long as the device stays offline. Cancel returns without opening the
            // entry view.
            var res = await Adapter.ConfirmAsync(LocalizableStrings.NetworkErrorTitle, LocalizableStrings.NetworkOfflineRetry,
                LocalizableStrings.Retry, LocalizableStrings.Cancel);
            if (res)
            {
                await GetAssetsUsing(inputView, scanAssetsOptions);
            }
            return;
        }
        var results = await navigationProvider.ShowModalAsync<List<ItemEntryResult>>(Adapter, inputView, scanAssetsOptions);
        if (results.HasItems())
        {
            // Only the first result is searched. The options built in this class cap entry at one
            // asset.
            var entry = results.First().Asset;
            await componentController.SearchForAsset(ConvertToParam(entry), fromScanAssets: true);
        }
    }

    private AssetSearchParam ConvertToParam(AssetEntry entry)
    {
        // Only the tag and serial number are carried into the search.
        return new AssetSearchParam
        {
            Tag = entry.Tag,
            SerialNumber = entry.SerialNumber
        };
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        // A scan that arrives while an earlier lookup is still awaited is dropped, not queued.
        if (lookupInProgress)
        {
            return;
        }

        lookupInProgress = true;
        await HardwareScan(value);
        lookupInProgress = false;
    }

    private async Task HardwareScan(string value)
    {
        if (StringExtensions.HasValue(value))
        {
            if (IsOffline())
            {
                var res = await Adapter.ConfirmAsync(LocalizableStrings.NetworkErrorTitle, LocalizableStrings.NetworkOfflineRetry,
                    LocalizableStrings.Retry, LocalizableStrings.Cancel);
                if (res)
                {
                    // The retry runs while lookupInProgress is still true, so other hardware scans
                    // stay ignored during the offline prompt.
                    await HardwareScan(value);
                }

                return;
            }

            // The validator gets NotifyUser and SetMessage as callbacks for feedback. If it
            // returns null, no search is run.
            var entry = assetEntryValidator.ValidateHardwareScan(value, null, NotifyUser, componentController.SetMessage);
            if (entry != null)
            {
                await componentController.SearchForAsset(ConvertToParam(entry), true);
            }
        }
    }
}
