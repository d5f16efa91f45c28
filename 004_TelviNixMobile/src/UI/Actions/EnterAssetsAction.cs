/*
 * Decides whether the user may continue past asset entry and adds newly entered assets. Continuing
 * is allowed outright when the mobile action can save with no assets; otherwise it depends on the
 * entered count against the scan options' limits. A new entry passes through the optional
 * processor before being added at the head.
 */
using TelviNix.Mobile.Core.Processors.AssetEntryProcessors;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Actions;

public abstract class EnterAssetsAction : PersistedAction, IEnterAssetsAction
{
    public abstract EnterAssetsOptions EnterAssetsOptions { get; }

    protected EnterAssetsAction(MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) : base(action, config, state, geolocationService) { }

    public virtual IEnumerable<(string, Func<IActionAdapter, EnterAssetsComponentController, Task>)> AdditionalMenuItems => null;

    public virtual bool CanContinueFromEnterAssets
    {
        get
        {
            if (DoesNotRequireAssets) return true;
            // Missing options or bounds fall back to 0 and int.MaxValue.
            var min = EnterAssetsOptions?.ScanOptions?.MinEntryQuantity ?? 0;
            var max = EnterAssetsOptions?.ScanOptions?.MaxEntryQuantity ?? int.MaxValue;
            return HasEnteredItems && AllEnteredItems.Count().IsBetween(min, max);
        }
    }

    private bool DoesNotRequireAssets => State.MobileAction.CanSaveWithNoAssets;

    public async Task ProcessAndAddAsset(IAdapter adapter, AssetEntry asset)
    {
        var item = new ItemEntryResult(asset);
        var processor = EnterAssetsOptions?.ScanOptions?.AssetEntryProcessor;
        // With no processor the entry counts as processed. Otherwise the processor receives
        // pending assets wrapped as new results and no barcode scanner, and a false result drops
        // the entry.
        var processed = processor == null || await processor.ProcessAsync(new AssetEntryProcessorParameters
        {
            Adapter = adapter,
            ItemEntryResult = item,
            BarcodeScanner = null,
            PendingAssets = Assets?.Select(a => new ItemEntryResult(a))
        });
        // The asset is read back from the result after processing, and a null one is not added.
        if (processed && item.Asset != null)
        {
            AddAssetToHead(item.Asset);
        }
    }
}
