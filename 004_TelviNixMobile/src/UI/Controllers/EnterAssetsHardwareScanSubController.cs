/*
 * Handles one hardware scan (barcode or RFID) during asset entry. It checks the scanned value
 * against the entries already taken and resolves it to an asset, then settles unknown assets,
 * shows or skips alerts and runs an optional processor. Finally it stamps location and passes the
 * result to the owning screen. The owner supplies SaveAssets, AfterAssetSaved, Refresh and
 * NotifyUser, and each defaults to a no-op so an unwired controller still runs. NotifyUser(false)
 * signals a rejected or cancelled scan, and NotifyUser(true) a saved one.
 */
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.UI.Controllers;

public class EnterAssetsHardwareScanSubController
{
    #region member variables
    private readonly AssetEntryValidator assetEntryValidator;
    private readonly AssetAlertDisplayService assetAlertDisplayService;
    private readonly AssetEntryService assetEntryService;
    private readonly IAdapter adapter;
    private readonly AssetsEntryOptions assetEntryOptions;
    private readonly IGeolocationApplicator geolocationApplicator;

    public Func<IEnumerable<ItemEntryResult>, Task> SaveAssets { get; set; } = _ => Task.CompletedTask;
    public Action<ItemEntryResult> AfterAssetSaved { get; set; } = _ => { };

    public Action Refresh { get; set; } = () => { };

    public Action<bool> NotifyUser { get; set; } = _ => { };
    #endregion

    #region constructors
    public EnterAssetsHardwareScanSubController(IAdapter adapter, AssetsEntryOptions assetEntryOptions)
    {
        this.adapter = adapter;
        this.assetEntryOptions = assetEntryOptions;

        geolocationApplicator = IoC.Resolve<IGeolocationApplicator>();
        assetEntryValidator = IoC.Resolve<AssetEntryValidator>();
        assetAlertDisplayService = IoC.Resolve<AssetAlertDisplayService>();
        assetEntryService = new AssetEntryService(adapter, assetEntryOptions);
    }
    #endregion

    /// <summary>
    /// Runs validate, resolve, unknown-asset handling, alerts, processor, geolocation, save, then
    /// refresh, returning early at the first step that rejects the scan.
    /// </summary>
    public async Task OnHardwareScan(string value, TagType tagType, List<AssetEntry> previousAssetEntries)
    {
        AssetEntry? scannedEntry = assetEntryValidator.ValidateHardwareScan(
                value,
                previousAssetEntries,
                (success) => { if (!success) NotifyUser(false); },
                (message) => adapter.ShowToast(message));
        // The validator reports its own problems through the two callbacks, so a rejected scan
        // just stops here without another message.
        if (scannedEntry == null)
            return;

        // On the first scan of a session the list is empty and this yields the default value as
        // the last asset.
        AssetEntry previousAssetEntry = previousAssetEntries.LastOrDefault();

        ItemEntryResult assetEntryResult = await assetEntryService.ResolveAsset(
            action: AppData.CurrentAction,
            tag: scannedEntry.Tag,
            serialNumber: scannedEntry.SerialNumber,
            lastAsset: previousAssetEntry,
            previousAssetEntries: previousAssetEntries,
            fetchContainerChildren: assetEntryOptions.FetchContainerChildren);

        if (assetEntryResult.HasError)
        {
            adapter.ShowToast(assetEntryResult.ErrorMessage);
            // HasNotNotified keeps the user from being signalled twice when resolving already gave
            // feedback.
            if (assetEntryResult.HasNotNotified)
                NotifyUser(false);
            return;
        }
        if (assetEntryResult.Asset.IsUnknownAsset())
        {
            // ActionHandles saves at once and skips alerts, the processor and geolocation;
            // CallerDiscards cancels; any other strategy falls through to the normal path.
            var forUnknownAssetResult = await UnknownAsset.DetermineStrategy(adapter, assetEntryResult.Asset);
            if (forUnknownAssetResult == UnknownAssetStrategy.ActionHandles)
            {
                assetEntryResult.HandledByAction = true;
                await SaveAssets(new[] { assetEntryResult });
                return;
            }
            else if (forUnknownAssetResult == UnknownAssetStrategy.CallerDiscards)
            {
                adapter.ShowToast(LocalizableStrings.AssetAdditionCancelled);
                NotifyUser(false);
                return;
            }
        }

        // Don't show alert dialogs when in multi scan view so the process doesn't stop
        if (tagType == TagType.Rfid && adapter.AcceptRfidScans == RfidScanAcceptance.MultipleScan)
        {
            // Alerts are marked as skipped on the asset instead of being shown, so a burst of RFID
            // reads is not interrupted.
            if (assetEntryResult.Asset != null)
            {
                assetEntryResult.Asset.WasLookupAlertSkipped = true;
                assetEntryResult.Asset.WasAssetNoteAlertSkipped = true;
            }
        }
        else
        {
            await assetAlertDisplayService.ProcessAlerts(adapter, assetEntryResult, null);
        }

        // Any exception from the processor is swallowed, and the scan goes on to be saved as if
        // the processor had accepted it.
        try
        {
            var processor = assetEntryOptions?.AssetEntryProcessor;
            if (processor != null &&
                !await processor.ProcessAsync(new AssetEntryProcessorParameters { Adapter = adapter, ItemEntryResult = assetEntryResult }))
            {
                NotifyUser(false);
                return;
            }
        }
        catch { }

        // Location is applied before SaveAssets so the saved asset carries it.
        geolocationApplicator.Apply(assetEntryResult.Asset);

        await SaveAssets(new[] { assetEntryResult });
        AfterAssetSaved?.Invoke(assetEntryResult);
        Refresh();

        // Success is signalled only if nothing earlier in the flow already notified the user.
        if (!assetEntryResult.HasNotified)
            NotifyUser(true);
    }
}
