/*
 * Runs a modal screen that collects assets from hardware scans, simulated scans or key-in, and
 * returns the collected ItemEntryResult list when it is dismissed. Every scan goes through
 * ScanAsset, which drops repeats and then sends the text to delivery lot handling, maintenance
 * compound scanning, or AddAssetInternal. AddAssetInternal validates and resolves the tag and
 * hands the result to AddAsset, which handles unknown assets, alerts, an optional processor,
 * storage, crash recovery and quantity warnings. After that, AddAsset either finishes through Done
 * or refreshes the screen. enteredItems holds this session's entries, and the lists built in the
 * constructor are fixed snapshots of what was entered before.
 */
using System.Diagnostics;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Messages;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.UI.Controllers;

public class ScanAssetsController : BaseModalController<IScanAssetsAdapter, ScanAssetsController>
{
    private readonly IPreferencesManager preferencesManager;
    private readonly IBarcodeScanner barcodeScanner;
    private readonly ICapabilities capabilities;
    private readonly INavigationProvider navigationProvider;
    private readonly IEventTracker eventTracker;
    private readonly IPropertiesReader propertiesReader;
    private readonly AssetEntryValidator assetEntryValidator;
    private readonly AssetAlertDisplayService assetAlertDisplayService;
    private readonly DeviceConfig deviceConfig;
    private readonly IncompleteOperationsCache incompleteOperationsCache;
    private readonly ICompoundScanValidator compoundScanValidator;

    /// <summary>
    /// Entries gathered on this screen. The list is handed live to TagLookupValidator and to the
    /// asset processor as PendingAssets. It holds at most one entry when MaxEntryQuantity is 1, and
    /// it can hold entries whose Asset is null (compound scans).
    /// </summary>
    private readonly List<ItemEntryResult> enteredItems;

    /// <summary>
    /// Tagged subset of the previous items, used for duplicate checks, resolution context, warning
    /// counts and the dismissal test.
    /// </summary>
    private readonly List<AssetEntry> previouslyEnteredAssets;

    private readonly List<IEnteredItem> previouslyEnteredItems;

    /// <summary>
    /// Not-scanned and hard-good previous items; these two lists are only used to build the
    /// duplicate list for manual key-in.
    /// </summary>
    private readonly List<NotScannedAssetEntry> nsAssets;

    private readonly List<HardGoodEntry> hardGoods;

    /// <summary>
    /// Computed once from the previous items and passed unchanged to every dismissal check.
    /// </summary>
    private readonly decimal  nonSerializedCount;

    private readonly AssetsEntryOptions options;
    private readonly IGeolocationApplicator geolocationApplicator;

    /// <summary>
    /// Because this is an expression-bodied property, each access creates a new Lazy and so a new
    /// TagLookupValidator, built over the current enteredItems and previouslyEnteredAssets lists.
    /// </summary>
    private Lazy<TagLookupValidator> TagLookupValidator => new (() => new TagLookupValidator(this.Adapter, this.options.ValidationStrategy, this.enteredItems, previouslyEnteredAssets, this.NotifyUser));
        
    /// <summary>
    /// Text and time of the last accepted scan, used to ignore a repeat within five seconds; the
    /// MinValue start means the first scan is never ignored.
    /// </summary>
    private (DateTime Timestamp, string AssetText) lastScan = (DateTime.MinValue, "");
    /// <summary>
    /// Asset count at which the last quantity warning was shown; starting at 0 lets the first
    /// warning fire once WarnQuantity is reached.
    /// </summary>
    private int lastWarnQuantity;
    private readonly AssetEntryService assetEntryService;

    /// <summary>
    /// Resolves collaborators from IoC; a null previousItems becomes an empty list, so the derived
    /// lists below are never null.
    /// </summary>
    public ScanAssetsController(IScanAssetsAdapter adapter, List<IEnteredItem> previousItems, AssetsEntryOptions options) : base(adapter)
    {
        this.preferencesManager = IoC.Resolve<IPreferencesManager>();
        this.barcodeScanner = IoC.Resolve<IBarcodeScanner>();
        this.capabilities = IoC.Resolve<ICapabilities>();
        this.navigationProvider = IoC.Resolve<INavigationProvider>();
        this.assetEntryValidator = IoC.Resolve<AssetEntryValidator>();
        this.geolocationApplicator = IoC.Resolve<IGeolocationApplicator>();
        this.eventTracker = IoC.Resolve<IEventTracker>();
        this.propertiesReader = IoC.Resolve<IPropertiesReader>();
        this.assetEntryService = new AssetEntryService(this.Adapter, options);
        assetAlertDisplayService = IoC.Resolve<AssetAlertDisplayService>();
        this.deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        this.incompleteOperationsCache = IoC.Resolve<IncompleteOperationsCache>();
        this.compoundScanValidator = IoC.Resolve<ICompoundScanValidator>();
                
        this.options = options;
        previouslyEnteredItems = previousItems ?? new List<IEnteredItem>();
        // ToList makes these snapshots, so later changes to previousItems are not seen by this
        // controller.
        previouslyEnteredAssets = previouslyEnteredItems.Tagged().ToList();
        nsAssets = previouslyEnteredItems.NotScanned().ToList();
        hardGoods = previouslyEnteredItems.HardGoods().ToList();
        nonSerializedCount = previouslyEnteredItems.NonSerializedItemCount();
            
        this.enteredItems = new List<ItemEntryResult>();
    }

    /// <summary>
    /// Builds a controller for the adapter without returning it; callers get no reference to the
    /// instance.
    /// </summary>
    public static void Create(IScanAssetsAdapter adapter, List<IEnteredItem> enteredItems, AssetsEntryOptions options)
    {
        var _ = new ScanAssetsController(adapter, enteredItems, options);
    }

        
    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        this.Adapter.OnSimulatedScan = ScanAsset;
        this.Adapter.ActivateTorch = this.ActivateTorch;
        this.Adapter.ZoomChange = this.ZoomChange;
        this.Adapter.ErrorMessage = null;
        // MaxEntryQuantity of 1 selects single-scan mode: a Cancel button wired to Cancel instead
        // of a Done button wired to Done.
        this.Adapter.ShowDoneButton = options.MaxEntryQuantity != 1;
        this.Adapter.ShowCancelButton = options.MaxEntryQuantity == 1;
        this.Adapter.ViewTitle = options.Title.HasValue()
            ? options.Title
            : options.MaxEntryQuantity == 1
                ? LocalizableStrings.ViewTitleScanAsset
                : LocalizableStrings.ViewTitleScanAssets;
        // Key-in is offered when the options allow a key-in mode, or when
        // propertiesReader.IsLocal() is true even with KeyInMode.None.
        bool allowKeyIn = options.EffectiveKeyInMode != KeyInMode.None || propertiesReader.IsLocal();
        this.Adapter.AllowKeyIn = allowKeyIn;
        if (allowKeyIn)
        {
            this.Adapter.KeyIn = KeyIn;
        }
        if (options.MaxEntryQuantity == 1)
        {
            this.Adapter.CancelAsync = this.Cancel;
        }
        else
        {
            this.Adapter.DoneAsync = this.Done;
        }

        // The scanner is not started here; RefreshAsync hooks it up and starts it.
        this.UpdateScreen();
    }

    /// <summary>
    /// Stores the hook on the adapter so it can be applied again later, then applies it now,
    /// routing hardware scans into ScanAsset just like simulated scans.
    /// </summary>
    private void ConfigureScanner()
    {
        this.Adapter.SetBarcodeScanHook = () =>
        {
            barcodeScanner.OnBarcodeScan = ScanAsset;
        };
        this.Adapter.SetBarcodeScanHook();
    }

    /// <summary>
    /// When ShouldCancelParent is set, the parent is told to close before the scanner stops; the
    /// dismissal returns no entries.
    /// </summary>
    private async Task Cancel()
    {
        if (options.ShouldCancelParent)
        {
            IoC.Resolve<MessageQueue>().Publish(new CancelScanShouldCloseParentMessage());
        }

        await barcodeScanner.Stop();
        this.Adapter.CancelAndDismiss();
    }

    /// <summary>
    /// Only KeyInMode.KeyFields uses the key-fields workflow; every other mode, including None
    /// reached through IsLocal, opens the manual entry modal.
    /// </summary>
    private async Task KeyIn()
    {
        if (options.EffectiveKeyInMode == KeyInMode.KeyFields)
        {
            await KeyInViaKeyFields();
            return;
        }

        await KeyInViaManualAssetEntry();
    }

    private async Task KeyInViaManualAssetEntry()
    {
        // Scanning is stopped while the modal is open and restarted below unless the screen is
        // being dismissed.
        await barcodeScanner.Stop();

        // clear out previous validation messages
        this.Adapter.ErrorMessage = null;
        
        // The duplicate list covers all previous not-scanned items, hard goods and tagged assets
        // plus this session's assets; compound entries with a null Asset are left out.
        List<IEnteredItem> previouslyScannedAssets = new List<IEnteredItem>();
        previouslyScannedAssets.AddRange(this.nsAssets);
        previouslyScannedAssets.AddRange(this.hardGoods);
        previouslyScannedAssets.AddRange(this.previouslyEnteredAssets);
        previouslyScannedAssets.AddRange(this.enteredItems.Where(ea => ea.Asset != null).Select(ea => ea.Asset));

        List<ItemEntryResult> keyInResults = await this.navigationProvider.ShowModalAsync<List<ItemEntryResult>>(this.Adapter.CastAs<IAdapter>(), MobileViews.ManualAssetEntry, options, previouslyScannedAssets, false);
        // StoreAssets ignores a null result, so backing out of the modal stores nothing.
        this.StoreAssets(keyInResults);
            
        // The 'is true' test treats a missing CurrentAction as "stay open", so scanning resumes.
        if (AppData.CurrentAction?.ShouldDismissAssetScanOrKeyboardScreen(this.options, this.enteredItems, this.previouslyEnteredAssets, this.nonSerializedCount) is true)
        {
            await barcodeScanner.Stop();
            await this.Done();
        }
        else
        {
            await barcodeScanner.Start();
            this.UpdateScreen();
        }
    }

    private async Task KeyInViaKeyFields()
    {
        await barcodeScanner.Stop();

        // clear validation messages
        this.Adapter.ErrorMessage = null;
            
        // Unlike manual entry, only tagged assets are passed as already scanned to the key-fields
        // workflow.
        List<AssetEntry> previouslyScannedAssets = new List<AssetEntry>();
        previouslyScannedAssets.AddRange(this.previouslyEnteredAssets);
        previouslyScannedAssets.AddRange(this.enteredItems.Where(ea => ea.Asset != null).Select(ea => ea.Asset));

        ManualAssetEntryViaKeyFieldsOptions keyInOptions = new ManualAssetEntryViaKeyFieldsOptions { RequiresAssetToBeFound = options.RequireAssetToBeFound };
        List<ItemEntryResult> keyInResults = await this.navigationProvider.StartSecondaryWorkflow<List<ItemEntryResult>>(Adapter, SecondaryWorkflowType.ManualAssetEntryViaKeyFields, keyInOptions, previouslyScannedAssets);
        this.StoreAssets(keyInResults);

        // Done stops the scanner itself, so no separate Stop is needed before it here.
        if (AppData.CurrentAction?.ShouldDismissAssetScanOrKeyboardScreen(options, enteredItems, previouslyEnteredAssets, nonSerializedCount) is true)
        {
            await this.Done();
        }
        else
        {
            await barcodeScanner.Start();
            this.UpdateScreen();
        }
    }

    /// <summary>
    /// Torch state is read back after toggling and copied to the adapter and to
    /// EnableTorchOnNewScan, so later scan sessions start with the same torch state.
    /// </summary>
    private void ActivateTorch()
    {
        barcodeScanner.ToggleTorch();
            
        bool newTorchStatus = barcodeScanner.IsTorchActive;
        Adapter.IsTorchActive = newTorchStatus;
        preferencesManager.EnableTorchOnNewScan = newTorchStatus;

        // The event name is "Toggled Torch" followed directly by "On" or "Off".
        this.eventTracker.TrackEvent("Toggled Torch" + (newTorchStatus ? "On" : "Off"));
    }

    private void ZoomChange(float zoom)
    {
        barcodeScanner.ZoomChange(zoom);

        this.eventTracker.TrackEvent($"Zoom Changed to: {zoom}");
    }

    /// <summary>
    /// Skips identical text seen within five seconds. For example, "A" at 10:00:00 is accepted, "A"
    /// at 10:00:03 is ignored, and "A" at 10:00:06 is accepted again. The timestamp only moves on
    /// accepted scans, so ignored repeats do not extend the window.
    /// </summary>
    private async Task ScanAsset(string scan)
    {
        if (lastScan.AssetText == scan && lastScan.Timestamp > DateTime.Now.AddSeconds(-5))
        {
            return;
        }

        // Empty input gives failure feedback and a toast, and does not update lastScan.
        if (scan.DoesNotHaveValue())
        {
            NotifyUser(false);
            this.Adapter.ShowToast(LocalizableStrings.ErrorScanning);
            return;
        }
            
        lastScan = (DateTime.Now, scan);
        // Clears the previous validation message before this scan is checked.
        this.Adapter.ErrorMessage = null;

        // Handle lot number or barcode scanning for DeliveryAction
        if (AppData.CurrentAction is not SimpleDeliveryAction &&
            deviceConfig.EnableLotNumberScanningDuringDelivery &&
            AppData.CurrentAction is DeliveryAction)
        {
            // Lot number handling applies only to DeliveryAction instances that are not
            // SimpleDeliveryAction, and is checked before compound scanning.
            await this.ProcessLotOrBarcodeScan(scan);
            return;
        }
        
        // Handle compound scanning for MaintenanceWorkOrderAction
        if (deviceConfig.EnableHardGoodCompoundScanningDuringMaintenance &&
            !string.IsNullOrEmpty(deviceConfig.CompoundProductCodeLotPatternForMaintenance) &&
            AppData.CurrentAction is MaintenanceWorkOrderAction)
        {
            // Compound scanning needs the feature flag, a non-empty pattern and a maintenance work
            // order action; otherwise the scan takes the plain asset path.
            await this.ProcessCompoundScanForMaintenance(scan);
            return;
        }
        
        await AddAssetInternal(scan);
    }

    private async Task AddAssetInternal(string scan)
    {
        // The scan is scrubbed into a tag number and marked as scanned before any lookup or
        // validation.
        Tag tag = new()
        {
            Value = scan.ScrubAsTagNumber(),
            EntryMethod = EntryMethod.Scanned,
        };
        
        if (ShouldStopProcessingAsset(tag))
        {
            return;
        }

        var scannedAsset = new AssetEntry { Tag = tag };
        // A validation message is written to the adapter's ErrorMessage through the callback.
        bool isValid = assetEntryValidator.Validate(scannedAsset, null, null, m => this.Adapter.ErrorMessage = m);
        if (!isValid)
        {
            this.NotifyUser(false);
            return;
        }
            
        // Context for resolution is the newest session asset, or the last previous asset if the
        // newest session entry has no Asset or the session is empty.
        AssetEntry lastAssetEntry = enteredItems.LastOrDefault()?.Asset ?? previouslyEnteredAssets.LastOrDefault();
            
        // Resolution gets the return-only flag and every known asset, previous and session, so it
        // can compare against them.
        ItemEntryResult itemEntryResult = await assetEntryService.ResolveAsset(
            AppData.CurrentAction, 
            tag,
            null,
            lastAssetEntry,
            options.EntryMode == AssetEntryMode.ReturnOnly,
            barcodeScanner,
            previouslyEnteredAssets.Concat(this.enteredItems.Where(e => e.Asset != null).Select(e =>e.Asset)),
            options.FetchContainerChildren);

        if (itemEntryResult.HasError)
        {
            this.Adapter.ShowToast(itemEntryResult.ErrorMessage);
            this.NotifyUser(false);
            return;
        }

        await this.AddAsset(itemEntryResult);
    }

    /// <summary>
    /// Returns true when the caller must stop. StopLookup just stops. ReturnScannedAsset replaces
    /// all session entries with one bare entry holding only the scanned tag, then stops. The screen
    /// is not dismissed here.
    /// </summary>
    private bool ShouldStopProcessingAsset(Tag tag)
    {
        AssetEntry scannedAsset = new AssetEntry { Tag = tag };
        TagLookupAction tagLookupResult = this.TagLookupValidator.Value.GetNextAction(scannedAsset);
            
        if (tagLookupResult == TagLookupAction.StopLookup)
        {
            return true;
        }
        
        if (tagLookupResult == TagLookupAction.ReturnScannedAsset)
        {
            enteredItems.Clear();
            enteredItems.Add(new ItemEntryResult { Asset = scannedAsset });
            return true;
        }

        return false;
    }

    private async Task AddAsset(ItemEntryResult itemEntryResult)
    {
        // The lookup check runs again on the resolved asset's tag before anything is stored.
        if (ShouldStopProcessingAsset(itemEntryResult.Asset.Tag))
        {
            return;
        }

        if (itemEntryResult.Asset.IsUnknownAsset())
        {
            // ActionHandles flags and stores the entry and closes the screen at once;
            // CallerDiscards drops it with a toast. Any other strategy continues with normal
            // handling.
            UnknownAssetStrategy strategy = await UnknownAsset.DetermineStrategy(this.Adapter, itemEntryResult.Asset);
            if (strategy == UnknownAssetStrategy.ActionHandles)
            {
                itemEntryResult.HandledByAction = true;
                StoreItemEntry(itemEntryResult);

                await this.Done();
                return;
            }
            if (strategy == UnknownAssetStrategy.CallerDiscards)
            {
                this.Adapter.ShowToast(LocalizableStrings.AssetAdditionCancelled);
                this.NotifyUser(false);
                return;
            }
        }

        if (!this.options.SkipAssetAlerts)
        {
            await this.assetAlertDisplayService.ProcessAlerts(this.Adapter, itemEntryResult, barcodeScanner);
        }
            
        // Success feedback is given before the processor runs, so a rejected entry is followed by
        // a failure notification.
        this.NotifySuccess(itemEntryResult);
            
        if (this.options.AssetEntryProcessor is not null)
        {
            try
            {
                // The scanner is paused while the processor runs; the finally block restarts it
                // even if the processor throws.
                if (this.barcodeScanner is not null)
                    await this.barcodeScanner.Pause();

                bool processed = await this.options.AssetEntryProcessor.ProcessAsync(new AssetEntryProcessorParameters
                {
                    Adapter = this.Adapter,
                    ItemEntryResult = itemEntryResult,
                    BarcodeScanner = this.barcodeScanner,
                    PendingAssets = this.enteredItems
                });

                // A rejected entry is not stored, but crash recovery, the quantity warning and the
                // dismissal check below still run.
                if (processed)
                {
                    this.StoreItemEntry(itemEntryResult);
                }
                else
                {
                    this.NotifyUser(false);
                }
            }
            finally
            {
                if (this.barcodeScanner is not null)
                    await this.barcodeScanner.Start();
            }
        }
        else
        {
            this.StoreItemEntry(itemEntryResult);
        }

        if (!options.SuppressCrashRecovery)
        {
            // Only session entries with an Asset are saved for crash recovery; compound entries
            // are left out.
            this.SaveCrashRecovery(enteredItems.Where(ea => ea.Asset != null).Select(ea => ea.Asset));
        }

        await WarnIfEnteredQuantityExceedsSuggestedMax();

        if (AppData.CurrentAction?.ShouldDismissAssetScanOrKeyboardScreen(this.options, this.enteredItems, this.previouslyEnteredAssets, this.nonSerializedCount) is true)
        {
            if (barcodeScanner is not null)
                await barcodeScanner.Stop();
            await this.Done();
        }
        else
        {
            this.UpdateScreen();
        }
    }

    /// <summary>
    /// Warns when the count reaches WarnQuantity, then again after each further step of min(25,
    /// WarnQuantity). With WarnQuantity 10 it warns at 10, 20, 30; with 100 it warns at 100, 125,
    /// 150. The count includes session entries without an Asset.
    /// </summary>
    private async Task WarnIfEnteredQuantityExceedsSuggestedMax()
    {
        int assetCount = enteredItems.Count + previouslyEnteredAssets.Count;
        if (this.options.WarnQuantity > 0 && 
            assetCount >= this.options.WarnQuantity &&
            assetCount >= lastWarnQuantity + Math.Min(25, options.WarnQuantity))
        {
            this.lastWarnQuantity = assetCount;
            await this.Adapter.ShowErrorMessageAsync(LocalizableStrings.RecordSaveSuggestedAssetQuantityMessage.FormatUsing(assetCount, options.WarnQuantity), LocalizableStrings.RecordSaveSuggestedAssetQuantityTitle);
        }
    }

    private void NotifySuccess(ItemEntryResult result)
    {
        // Entries already marked HasNotified get no second notification.
        if (result is null || result.HasNotified)
        {
            return;
        }
            
        if (options.EntryMode != AssetEntryMode.ShipAndReturn)
        {
            this.NotifyUser(true);
            return;
        }
        // In ship-and-return mode the feedback follows the asset's direction, ship or return.
        this.NotifyUserDeliverySuccess(result.Asset.IsShip ? ShipReturnMode.Ship : ShipReturnMode.Return);
    }

    private void StoreAssets(IEnumerable<ItemEntryResult> assetEntryResults)
    {
        assetEntryResults?.Each(this.StoreItemEntry);
    }

    /// <summary>
    /// Geolocation is applied only to entries carrying an Asset; in single-quantity mode each new
    /// entry replaces the previous one.
    /// </summary>
    private void StoreItemEntry(ItemEntryResult itemEntryResult)
    {
        if (itemEntryResult.Asset is not null)
            this.geolocationApplicator.Apply(itemEntryResult.Asset);
        if (options.MaxEntryQuantity == 1)
        {
            enteredItems.Clear();
        }

        this.enteredItems.Add(itemEntryResult);
    }

    private void UpdateScreen()
    {
        // When nothing has been entered, the count and last-asset fields keep their earlier
        // values; only the details flag and torch button are set.
        var itemInfo = EnteredItemInfo.GetDisplayInfoFor(options, enteredItems, previouslyEnteredItems);

        this.Adapter.CanShowAssetDetails = itemInfo.HasEnteredAssets;
        if (itemInfo.HasEnteredAssets || itemInfo.HasEnteredNonAssetItems)
        {
            // With MaxEntryQuantity 2 or more, the count reads as "x of max", for example 3 and 5;
            // otherwise only the normalized total is shown.
            this.Adapter.AssetCount = options.MaxEntryQuantity >= 2 ? LocalizableStrings.X0OfX1.FormatUsing(itemInfo.TotalQuantity.Normalize(), options.MaxEntryQuantity) : itemInfo.TotalQuantity.Normalize();

            if (itemInfo.LastEnteredItem?.Asset is not null)
            {
                string assetInfo = this.assetEntryService.FormatLastAssetInfo(itemInfo.LastEnteredItem.Asset, options.ShowEmptyProductCodeIfApplicable);
                this.Adapter.LastAddedAssetInfo = assetInfo;

                if (options.EntryMode == AssetEntryMode.ShipAndReturn)
                {
                    this.Adapter.LastAssetColor = itemInfo.LastEnteredItem.Asset.IsShip ? DirectionColor.Ship : DirectionColor.Return;
                }
            }
        }

        this.Adapter.ShowTorchButton = capabilities.HasTorch;
    }

    /// <summary>
    /// Display callback for the lot helper. It sets the same adapter fields as UpdateScreen, using
    /// values the helper supplies.
    /// </summary>
    private void DisplayAssetCountAndAssetInfo(string assetCount, string assetInfo)
    {
        this.Adapter.AssetCount = options.MaxEntryQuantity >= 2 ? LocalizableStrings.X0OfX1.FormatUsing(assetCount, options.MaxEntryQuantity) : assetCount.Normalize();
        this.Adapter.LastAddedAssetInfo = assetInfo;
        this.Adapter.ShowTorchButton = capabilities.HasTorch;
        this.Adapter.CanShowAssetDetails = true;
    }

    private async Task ProcessLotOrBarcodeScan(string scan)
    {
        // helper starts as null so the local function, turned into a delegate inside the
        // constructor call before helper is assigned, satisfies C# definite assignment. By the
        // time the menu runs, helper holds the instance.
        LotNumberScanEntryControllerHelper? helper = null;
        helper = new LotNumberScanEntryControllerHelper(
            this.Adapter,
            ShowLotOrBarcodeSelectionDialog,
            this.Adapter.ShowMenu,
            DisplayAssetCountAndAssetInfo,
            this.Adapter.ConfirmAsync,
            this.NotifyUser,
            async (isValidBarcode) =>
            {
                // The helper reports whether the scan is a usable barcode; a valid one goes
                // through the normal asset path, and an invalid one gives failure feedback.
                if (isValidBarcode)
                {
                    // Proceed with adding the scanned asset
                    await this.AddAssetInternal(scan);
                }
                else
                {
                    this.NotifyUser(false);
                    this.Adapter.ShowToast(LocalizableStrings.ErrorScanning);
                }
            });

        // Let the helper decide what to do with the scan
        await helper.ProcessLotOrBarcodeScan(scan);

        // Local methods
        void ShowLotOrBarcodeSelectionDialog()
        {
            // Lets the user treat an ambiguous scan either as a lot number, handled by the helper
            // as a not-scanned entry, or as a barcode going through the normal asset path.
            Adapter.ShowMenu(LocalizableStrings.SpecifyLotNumberOrBarcode,
            [
                new MenuOption(LocalizableStrings.LabelLotNumber, async () => await helper.AddNotScannedFromLotNumber(scan, "")),
                new MenuOption(LocalizableStrings.Barcode, async () => await this.AddAssetInternal(scan))
            ]);
        }
    }

    private async Task ProcessCompoundScanForMaintenance(string scan)
    {
        // A compound entry is stored with a null Asset and its parsed results, skipping tag
        // validation, alerts, the processor and crash recovery. Non-compound scans fall back to
        // AddAssetInternal.
        var (isCompound, compoundResult) = compoundScanValidator.ValidateCompoundScan(scan);

        if (isCompound)
        {
            ItemEntryResult itemEntryResult = new()
            {
                ScannedCompoundResult = compoundResult.ScannedItem.CompoundResult.ToList(),
                Asset = null, // Set the asset to null
            };

            StoreItemEntry(itemEntryResult);

            this.NotifyUser(true);

            // For compound entries, directly update the screen
            this.UpdateScreen();
            
            if (AppData.CurrentAction?.ShouldDismissAssetScanOrKeyboardScreen(this.options, this.enteredItems, this.previouslyEnteredAssets, this.nonSerializedCount) is true)
            {
                if (barcodeScanner is not null)
                    await barcodeScanner.Stop();
                await this.Done();
            }
        }
        else
        {
            await this.AddAssetInternal(scan);
        }
    }

    /// <summary>
    /// An incomplete-operation record with a stack trace and scanner diagnostics is written before
    /// Stop and deleted only after Stop returns, so a Stop that never completes leaves the record
    /// behind.
    /// </summary>
    private async Task Done()
    {
        incompleteOperationsCache.Add(new OperationContext
        {
            OperationName = "barcodeScanner.Stop",
            StackTrace = new StackTrace().ToString(),
            Details = barcodeScanner.DiagnosticData
        });

        await barcodeScanner.Stop();
        incompleteOperationsCache.DeleteAll();

        // The adapter receives a copy of the session entries.
        this.Adapter.SuccessAndDismiss(this.enteredItems.ToList());
    }

    /// <summary>
    /// The order matters: hook scans first, then initialize the scanner with the adapter, start it,
    /// and finally refresh the display.
    /// </summary>
    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();
        this.ConfigureScanner();
        await barcodeScanner.Initialize(Adapter);
        await barcodeScanner.Start();
        this.UpdateScreen();
    }
}
