/*
 * Runs a modal barcode-scanning screen that collects tagged assets. Scans from the scanner or a
 * simulated scan are scrubbed into tag numbers and checked against tags already entered. New tags
 * become ItemEntryResult entries, stamped with the selected order line's data when the current
 * action is a SimpleDeliveryAction. A write lock serialises scan handling, and a count of threads
 * waiting for it lets screen refreshes be skipped while more scans queue. With a MaxEntryQuantity
 * of 1 only Cancel is offered; otherwise Done returns the entries sorted by tag. RefreshAsync
 * hooks up, initializes and starts the scanner each time the screen refreshes.
 */
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Messages;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class SimpleScanAssetsController : BaseModalController<IScanAssetsAdapter, SimpleScanAssetsController>
{
    private readonly IEventTracker eventTracker = IoC.Resolve<IEventTracker>();
    private readonly IPreferencesManager preferencesManager;
    private readonly IBarcodeScanner barcodeScanner;
    private readonly ICapabilities capabilities;
    /// <summary>
    /// Seeded with the display tags of previously entered assets and grown by each scrubbed scan. A
    /// failed Add is what drops duplicate scans.
    /// </summary>
    private readonly HashSet<string> tagsHash;
    private readonly List<ItemEntryResult> enteredAssets;
    private readonly List<AssetEntry> previouslyEnteredAssets;
    private readonly List<NotScannedAssetEntry> nsAssets;
    private readonly List<HardGoodEntry> hardGoods;
    /// <summary>
    /// Fixed at construction: quantities of not-scanned assets plus hard goods, e.g. 2 + 3 = 5,
    /// added to every displayed count.
    /// </summary>
    private readonly decimal nonSerializedCount;
    private readonly AssetsEntryOptions options;
    private readonly OrderLineItem selectedOrderLineItem;
    private readonly ReaderWriterLockSlim scanLock = new();
    /// <summary>
    /// Counts threads inside LockForReadingAndWriting that have not yet obtained the write lock.
    /// UpdateScreen reads it to defer to queued scans.
    /// </summary>
    private int pendingWriteLockCount;

    public SimpleScanAssetsController(IScanAssetsAdapter adapter, List<IEnteredItem> enteredItems,
        AssetsEntryOptions options)
        : base(adapter)
    {
        preferencesManager = IoC.Resolve<IPreferencesManager>();
        barcodeScanner = IoC.Resolve<IBarcodeScanner>();
        capabilities = IoC.Resolve<ICapabilities>();
        this.options = options;
        enteredAssets = new List<ItemEntryResult>();
        // A null enteredItems leaves this and the following collections empty.
        tagsHash = enteredItems?
            .OfType<AssetEntry>()
            .Select(a => a.TagForDisplay)
            .ToHashSet() ?? new HashSet<string>();

        previouslyEnteredAssets = enteredItems?.Tagged().ToList() ?? new List<AssetEntry>();
        nsAssets = enteredItems?.NotScanned().ToList() ?? new List<NotScannedAssetEntry>();
        hardGoods = enteredItems?.HardGoods().ToList() ?? new List<HardGoodEntry>();
        nonSerializedCount = nsAssets.Sum(ns => ns.Quantity) + hardGoods.Sum(hg => hg.Quantity);
        var action = AppData.CurrentAction;
        // Only a SimpleDeliveryAction sets selectedOrderLineItem; for any other action it stays
        // null and scans carry no order line data.
        switch (action)
        {
            case SimpleDeliveryAction:
                selectedOrderLineItem = action.GetActionData<OrderLineItem>(ActionDataType.SelectedOrderLineItem);
                break;
        }
    }

    public static void Create(IScanAssetsAdapter adapter, List<IEnteredItem> enteredItems,
        AssetsEntryOptions options)
    {
        _ = new SimpleScanAssetsController(adapter, enteredItems, options);
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        Adapter.OnSimulatedScan = ScanAsset;
        Adapter.ActivateTorch = ActivateTorch;
        Adapter.ZoomChange = ZoomChange;
        Adapter.ErrorMessage = null;
        // Exactly one of Done and Cancel is shown and wired, depending on whether a single entry
        // is expected.
        Adapter.ShowDoneButton = options.MaxEntryQuantity != 1;
        Adapter.ShowCancelButton = options.MaxEntryQuantity == 1;
        Adapter.AllowKeyIn = false;
        Adapter.ViewTitle = GetViewTitle();
        if (options.MaxEntryQuantity == 1)
        {
            Adapter.CancelAsync = Cancel;
        }
        else
        {
            Adapter.DoneAsync = Done;
        }

        UpdateScreen();
    }

    private string GetViewTitle()
    {
        if (options.Title.HasValue()) return options.Title;
        if (options.MaxEntryQuantity == 1)
        {
            return LocalizableStrings.ViewTitleScanAsset;
        }
        return LocalizableStrings.ViewTitleScanAssets;
    }

    private void ConfigureScanner()
    {
        // The hook is stored on the adapter as well as invoked now, routing real scans into the
        // same ScanAsset path as simulated ones.
        Adapter.SetBarcodeScanHook = () => { barcodeScanner.OnBarcodeScan = ScanAsset; };
        Adapter.SetBarcodeScanHook();
    }

    private async Task Cancel()
    {
        if (options.ShouldCancelParent)
        {
            IoC.Resolve<MessageQueue>().Publish(new CancelScanShouldCloseParentMessage());
        }
        await barcodeScanner.Stop();
        Adapter.CancelAndDismiss();
    }

    private void ActivateTorch()
    {
        barcodeScanner.ToggleTorch();
        var isEnabled = barcodeScanner.IsTorchActive;
        Adapter.IsTorchActive = isEnabled;
        // The resulting torch state is saved as the preference for new scans.
        preferencesManager.EnableTorchOnNewScan = isEnabled;
        eventTracker.TrackEvent($"Toggled Torch{(isEnabled ? "On" : "Off")}");
    }

    private void ZoomChange(float zoom)
    {
        barcodeScanner.ZoomChange(zoom);
        eventTracker.TrackEvent($"Zoom Changed to: {zoom}");
    }

    private Task ScanAsset(string scan)
    {
        // Blank scans return before the error message is cleared.
        if (string.IsNullOrWhiteSpace(scan)) return Task.CompletedTask;
        Adapter.ErrorMessage = null;

        var scrubbedTagNumber = scan.ScrubAsTagNumber();

        // Locking before the duplicate check means two concurrent scans of the same tag cannot
        // both pass tagsHash.Add.
        LockForReadingAndWriting();
        try
        {
            // A duplicate returns early; the finally block still releases the lock.
            if (!tagsHash.Add(scrubbedTagNumber)) return Task.CompletedTask;
            var tag = new Tag { Value = scrubbedTagNumber, EntryMethod = EntryMethod.Scanned };
            
            var result = new ItemEntryResult(new AssetEntry { Tag = tag, EnteredAt = DateTime.UtcNow });

            if (selectedOrderLineItem != null)
            {
                result.Asset.ProductCode = selectedOrderLineItem.ProductCode;
                result.Asset.LineNumber = selectedOrderLineItem.LineNumber;
                result.Asset.OrderItemOwnerFlagId = selectedOrderLineItem.OrderItemOwnerFlag?.Id;
                result.Asset.IsShip = selectedOrderLineItem.HasShips;
            }

            NotifySuccess(result);
            enteredAssets.Add(result);

            // Saves the full entered list whenever the count is a multiple of
            // SaveCrashRecoveryEveryXAssets, e.g. with 5 after the 5th, 10th and 15th scan.
            if (ShouldSaveCrashRecovery) SaveCrashRecovery(enteredAssets.Select(ea => ea.Asset));

            UpdateScreen();
        }
        finally
        {
            UnlockFromReadingAndWriting();
        }
        return Task.CompletedTask;
    }
    
    private bool ShouldSaveCrashRecovery => !options.SuppressCrashRecovery
                && ((enteredAssets.Count % options.SimpleScanAssetsOptions.SaveCrashRecoveryEveryXAssets) == 0);

    /// <summary>
    /// The counter is raised before blocking in EnterWriteLock and lowered once the lock is held or
    /// the call throws. It therefore counts only threads still waiting.
    /// </summary>
    private void LockForReadingAndWriting()
    {
        try
        {
            Interlocked.Increment(ref pendingWriteLockCount);
            scanLock.EnterWriteLock();
        }
        finally
        {
            Interlocked.Decrement(ref pendingWriteLockCount);
        }
    }

    private void NotifySuccess(ItemEntryResult result)
    {
        if (result == null) return;
        if (result.HasNotified) return;
        // Any mode other than ShipAndReturn gets the generic success notice. ShipAndReturn picks
        // Ship or Return from the asset's IsShip flag.
        if (options.EntryMode != AssetEntryMode.ShipAndReturn)
        {
            NotifyUser(true);
            return;
        }

        NotifyUserDeliverySuccess(result.Asset.IsShip ? ShipReturnMode.Ship : ShipReturnMode.Return);
    }

    private void UpdateScreen()
    {
        // While other scans wait, the refresh is left to them. The last scan of a burst sees a
        // count of 0 and refreshes.
        if (OneOrMoreThreadsAreWaitingForWriteLocks) return;

        var atLeastOneAssetFound = enteredAssets.HasItems();
        if (atLeastOneAssetFound)
        {
            // Counts new scans expanded by AndContainedAssets, plus earlier assets, plus the fixed
            // non-serialized total, e.g. 3 + 2 + 5 = 10. A MaxEntryQuantity of 2 or more formats
            // this with X0OfX1 and the maximum; otherwise the bare normalized count is shown.
            var assetCount = enteredAssets
                                 .Select(a => a.Asset)
                                 .AndContainedAssets()
                                 .ItemCount(options.IncludeContainersWhenCountingAssets)
                             + previouslyEnteredAssets.ItemCount(options.IncludeContainersWhenCountingAssets)
                             + nonSerializedCount;
            Adapter.AssetCount = options.MaxEntryQuantity >= 2
                ? LocalizableStrings.X0OfX1.FormatUsing(assetCount.Normalize(), options.MaxEntryQuantity)
                : assetCount.Normalize();
            var lastEntry = enteredAssets.LastOrDefault();
            Adapter.LastAddedAssetInfo = lastEntry?.Asset.DisplayName;

            // lastEntry cannot be null here, because this branch runs only when enteredAssets has
            // items.
            if (options.EntryMode == AssetEntryMode.ShipAndReturn)
            {
                Adapter.LastAssetColor = lastEntry.Asset.IsShip 
                    ? DirectionColor.Ship 
                    : DirectionColor.Return;
            }
        }

        // Set even when nothing has been scanned, so the torch button and details flag stay
        // current from the first refresh.
        Adapter.ShowTorchButton = capabilities.HasTorch;
        Adapter.CanShowAssetDetails = atLeastOneAssetFound;
    }

    /// <summary>
    /// CompareExchange with equal values is used as an atomic read of the counter.
    /// </summary>
    private bool OneOrMoreThreadsAreWaitingForWriteLocks =>
        Interlocked.CompareExchange(ref pendingWriteLockCount, 0, 0) > 0;

    private void UnlockFromReadingAndWriting() => scanLock.ExitWriteLock();

    private async Task Done()
    {
        await barcodeScanner.Stop();
        // Entries are returned ordered by display tag, descending.
        var entries = enteredAssets.OrderByDescending(ae => ae.Asset.TagForDisplay).ToList();
        Adapter.SuccessAndDismiss(entries);
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();
        // The scan hook is set before the scanner is initialized and started, so scans arriving
        // after Start are handled by ScanAsset.
        ConfigureScanner();
        await barcodeScanner.Initialize(Adapter);
        await barcodeScanner.Start();
        UpdateScreen();
    }
}
