/*
 * Runs the screen where a user builds the list of items for a truck-load action: serialized
 * assets, not-scanned product quantities and hard goods. Items come in through hardware barcode or
 * RFID scans resolved by AssetEntryService, through the scan modal, or through a secondary product
 * and quantity workflow. Each path writes to the shared Action, and UpdateItems then rebuilds
 * lineItems and the grid from it. A review modal can replace all three entry lists at once. The
 * scan save path and the product add/update paths call SaveCrashRecovery after changing the
 * Action.
 */
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.UI.Controllers;

public class LoadTruckEnterAssetsController : BaseActionController<ILoadTruckEnterAssetsAdapter, LoadTruckAction, LoadTruckEnterAssetsController>
{
    private readonly INavigationProvider navigationProvider;
    private readonly AssetEntryService assetEntryService;
    private readonly AssetEntryValidator assetEntryValidator;
    private readonly DeviceConfig deviceConfig;
    private readonly AssetAlertDisplayService assetAlertDisplayService;
    /// <summary>
    /// Built from scratch by UpdateItems after every change. It is also handed to the product
    /// workflow as ExistingLineItems, so it must be current before GetOptions runs.
    /// </summary>
    private List<LoadLineItem> lineItems;

    public LoadTruckEnterAssetsController(ILoadTruckEnterAssetsAdapter adapter)
        : base(adapter)
    {
        this.navigationProvider = IoC.Resolve<INavigationProvider>();
        // ScanOptions builds a new options object on each access, so the service holds its own
        // instance.
        this.assetEntryService = new AssetEntryService(this.Adapter, this.ScanOptions);
        this.assetEntryValidator = IoC.Resolve<AssetEntryValidator>();
        this.deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        this.assetAlertDisplayService = IoC.Resolve<AssetAlertDisplayService>();
    }

    protected override async Task InitializeAsync()
    {
        this.Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        this.Adapter.AcceptRfidScans = RfidScanAcceptance.MultipleScan;
        await base.InitializeAsync();
        this.Adapter.Scan = async () => await this.GetAssetsUsing(MobileViews.ScanAssets);
        this.Adapter.LoadItemsGridComponent.LineItemSelected = this.AddOrUpdateProduct;
        this.Adapter.LoadItemsGridComponent.EditEnabled = true;
        this.Adapter.LoadItemsGridComponent.SwipeEnabled = false;
        this.Adapter.LoadItemsGridComponent.HideOrderInfo();
        // Set again only after a hardware scan has been saved successfully.
        this.Adapter.LastAddedAssetIdentifier = null;

        // Same condition as MaxNSUserCanEnterAtATime > 0 or ShowHardGoods; when it is false, this
        // controller does not assign the AddProduct handler.
        if (this.ShouldAllowAddProduct())
        {
            this.Adapter.AddProduct = async () => await this.AddOrUpdateProduct();
        }

        this.Adapter.ReviewItems = async () =>
        {
            // The modal starts with the flattened list from GetEnteredItems, and a confirmed
            // result replaces every entry list.
            var enteredItems = await this.navigationProvider.ShowModalAsync<IEnumerable<IEnteredItem>>(
              this.Adapter,
              MobileViews.LoadTruckReviewItems,
              null,
              this.GetEnteredItems());

            // A null result (the review modal dismissed without confirming) leaves the entered
            // items as they were.
            if (enteredItems != null)
            {
                this.ItemsReviewed(enteredItems.ToList());
            }
        };

        // Builds the grid from whatever entries are already on the Action before the user does
        // anything.
        this.UpdateItems();
    }

    private bool ShouldAllowAddProduct()
    {
        return this.deviceConfig.MaxNSUserCanEnterAtATime > 0 || (this.deviceConfig.IsHardGoodsEnabled && this.deviceConfig.EnableHardGoodsTrackingForTruckActions);
    }

    private IEnumerable<IEnteredItem> GetEnteredItems()
    {
        // Order is serialized assets, then not-scanned assets, then hard goods.
        List<IEnteredItem> enteredItems = [];

        enteredItems.AddRange(this.Action.Assets);
        enteredItems.AddRange(this.Action.NotScannedAssets);
        enteredItems.AddRange(this.Action.HardGoods);
        return enteredItems;
    }

    /// <summary>
    /// The Add Product button calls this with null, which starts product-and-quantity selection. A
    /// tapped grid row is passed in and starts quantity-only selection for that row. A null
    /// workflow result changes no entries.
    /// </summary>
    private async Task AddOrUpdateProduct(LoadLineItem lineItem = null)
    {
        var options = this.GetOptions(lineItem);
        var workflow = lineItem == null ? SecondaryWorkflowType.SelectProductAndQuantityForLoad : SecondaryWorkflowType.SelectQuantityForLoad;
        var productEntryResult = await this.navigationProvider.StartSecondaryWorkflow<ProductEntryResult>(this.Adapter, workflow, options);

        if (productEntryResult?.NotScannedEntryResult != null)
        {
            foreach (var entry in productEntryResult.NotScannedEntryResult.Assets)
            {
                this.AddOrUpdateNotScannedAsset(entry);
            }

            if (productEntryResult.LotNumberQuantities != null)
            {
                // Lot quantities are keyed to the product code of the first returned not-scanned
                // entry, and each quantity is cast to int.
                this.Action.SetLotNumberQuantities(productEntryResult.NotScannedEntryResult.Assets?.First().ProductCode, productEntryResult.LotNumberQuantities.Select(l => new LotNumberWithQuantity { LotNumber = l.LotNumber, Quantity = (int)l.Quantity }).ToList());
            }
        }

        if (productEntryResult?.HardGoodEntry != null)
        {
            this.AddOrUpdateHardGood(productEntryResult.HardGoodEntry);

            if (productEntryResult.LotNumberQuantities != null)
            {
                this.Action.SetLotNumberQuantities(productEntryResult.HardGoodEntry.HardGoodProductCode, productEntryResult.LotNumberQuantities);
            }
        }

        // Runs even when the workflow was cancelled, so the grid is always redrawn.
        this.UpdateItems();
    }

    private SelectProductForLoadOptions GetOptions(LoadLineItem loadLineItem = null)
    {
        var options = new SelectProductForLoadOptions();

        options.SearchOptions = this.ShowHardGoods
            ? SearchOptions.ActiveProductCodesAndHardGoods(AppData.CurrentAction?.ActionId)
            : SearchOptions.ActiveProductCodes(AppData.CurrentAction?.ActionId);

        options.MaxNotScannedQuantity = this.deviceConfig.MaxNSUserCanEnterAtATime;
        options.HideOrderInfo = true;
        // When adding a new product this is a one-element list holding null.
        options.SelectedLineItems = [loadLineItem];
        options.ExistingLineItems = this.lineItems;
        options.DisallowFullyTrackedProducts = true;

        return options;
    }

    private void AddOrUpdateHardGood(HardGoodEntry hardGoodEntry)
    {
        // SingleOrDefault relies on at most one hard-good entry per product code id; more than one
        // would throw.
        var existingEntry = this.Action.HardGoods.SingleOrDefault(hg => hg.HardGoodProductCodeId == hardGoodEntry.HardGoodProductCode.Id);
        if (existingEntry != null)
        {
            // A quantity of zero removes an existing hard good. A hard good that is not yet listed
            // is added whatever its quantity.
            if (hardGoodEntry.Quantity == 0)
            {
                this.Action.RemoveHardGood(existingEntry);
            }
            else
            {
                existingEntry.Quantity = hardGoodEntry.Quantity;
            }
        }
        else
        {
            this.Action.AddHardGood(hardGoodEntry);
        }

        this.SaveCrashRecovery();
    }

    private void AddOrUpdateNotScannedAsset(NotScannedAssetEntry nsAssetEntry)
    {
        var existingEntry = this.Action.NotScannedAssets.SingleOrDefault(nsa => nsa.ProductCode.Id == nsAssetEntry.ProductCode.Id);
        if (existingEntry != null)
        {
            if (nsAssetEntry.Quantity == 0)
            {
                this.Action.RemoveNotScannedAsset(existingEntry);
            }
            else
            {
                existingEntry.Quantity = nsAssetEntry.Quantity;
            }
        }
        else if (nsAssetEntry.Quantity > 0)
        {
            this.Action.AddNotScannedAsset(nsAssetEntry);
        }

        this.SaveCrashRecovery();
    }

    private bool ShowHardGoods => this.deviceConfig.IsHardGoodsEnabled && this.deviceConfig.EnableHardGoodsTrackingForTruckActions;

    private void ItemsReviewed(IList<IEnteredItem> enteredItems)
    {
        // Each list is overwritten with the entries of its type from the review result, so items
        // removed during review drop out of the Action.
        this.Action.SetAssets(enteredItems.OfType<AssetEntry>());
        this.Action.SetNotScannedAssets(enteredItems.OfType<NotScannedAssetEntry>());
        this.Action.SetHardGoods(enteredItems.OfType<HardGoodEntry>());
        this.UpdateItems();
    }

    private void UpdateItems()
    {
        this.lineItems = [];
        // Hard goods come first, one row each. Their lot quantities are found in the Action's
        // lot-number data by hard-good product code id.
        this.lineItems.AddRange(this.Action.HardGoods.Select(hg => new LoadLineItem
        {
            HardGoodProductCode = hg.HardGoodProductCode,
            NonSerializedHardGoodQuantity = hg.Quantity,
            AssetLotNumbers = this.Action.GetActionData<List<ActionLotQuantities>>(ActionDataType.LotNumberQuantities)?.FirstOrDefault(h => h.IsHardGood && h.HardGoodProductCode.Id == hg.HardGoodProductCodeId)?.LotAssetQuantities
        }));

        // Serialized assets are merged before not-scanned ones. Both go into the same per-product
        // rows.
        this.AddAssetLineItems(this.Action.Assets);
        this.AddAssetLineItems(this.Action.NotScannedAssets);

        this.Adapter.LoadItemsGridComponent.LineItems = this.lineItems;
        // The total is the sum of ActualQuantity over all rows, hard goods included.
        this.Adapter.LoadItemsGridComponent.ActualTotal = this.lineItems.Sum(li => li.ActualQuantity);
    }

    /// <summary>
    /// Merges entries into one row per product code. For example, two scanned assets of product A
    /// plus a not-scanned entry of A with quantity 5 give a single row with SerializedAssetQuantity
    /// 2 and NonSerializedAssetQuantity 5.
    /// </summary>
    private void AddAssetLineItems(IEnumerable<IAssetEntry> assetEntries)
    {
        foreach (var assetEntry in assetEntries)
        {
            // Hard-good rows leave ProductCode unset, so the null-conditional keeps them from
            // matching an asset's product.
            var lineItem = this.lineItems.SingleOrDefault(li => li.ProductCode?.Id == assetEntry.ProductCode.Id);
            var lotQuantities = this.Action.GetActionData<List<ActionLotQuantities>>(ActionDataType.LotNumberQuantities)?.FirstOrDefault(n => n.IsAsset && n.ProductCode.Id == assetEntry.ProductCode.Id)?.LotAssetQuantities;

            if (lineItem == null)
            {
                lineItem = new LoadLineItem
                {
                    ProductCode = assetEntry.ProductCode,
                    NonSerializedAssetQuantity = (assetEntry as NotScannedAssetEntry)?.Quantity ?? 0,
                    SerializedAssetQuantity = assetEntry is AssetEntry ? 1 : 0,
                    AssetLotNumbers = lotQuantities
                };
                this.lineItems.Add(lineItem);
            }
            else
            {
                lineItem.NonSerializedAssetQuantity += (assetEntry as NotScannedAssetEntry)?.Quantity ?? 0;
                lineItem.SerializedAssetQuantity += assetEntry is AssetEntry ? 1 : 0;
                // The row's lot numbers are replaced by the ones looked up for this entry's
                // product code.
                lineItem.AssetLotNumbers = lotQuantities;
            }
        }
    }

    /// <summary>
    /// Barcode-only scanning with a required online lookup, a required product code and key-in
    /// disabled. Container children are fetched as well.
    /// </summary>
    private AssetsEntryOptions ScanOptions => new AssetsEntryOptions
    {
        PreferredKeyInMode = KeyInMode.BarcodeOnly,
        LookupType = LookupTypes.OnlineLookupRequired,
        MustHaveProductCode = true,
        FetchContainerChildren = true,
        DisableKeyIn = true
    };

    private async Task GetAssetsUsing(MobileViews inputView)
    {
        // While offline, Retry calls this method again so connectivity is checked anew. Cancel
        // returns without opening the scan view.
        if (this.IsOffline())
        {
            if (await this.Adapter.ConfirmAsync(
                    LocalizableStrings.NetworkErrorTitle,
                    LocalizableStrings.NetworkOfflineRetry,
                    LocalizableStrings.Retry,
                    LocalizableStrings.Cancel))
            {
                await this.GetAssetsUsing(inputView);
            }

            return;
        }

        // The scan view is given every item already entered on the action. A null result is passed
        // on to SaveAssets, which ignores it.
        var assetEntryResults = await this.navigationProvider.ShowModalAsync<List<ItemEntryResult>>(this.Adapter, inputView, this.ScanOptions, this.Action.AllEnteredItems.ToList());
        this.SaveAssets(assetEntryResults);
        this.UpdateItems();
    }

    private void SaveAssets(IEnumerable<ItemEntryResult> assetEntryResults)
    {
        if (assetEntryResults == null)
        {
            return;
        }

        // Only results that carry an asset are added, and only if no existing asset is Equal to
        // it. Scanning the same asset twice therefore adds it once.
        assetEntryResults.Where(aer => aer.Asset != null)
                                  .Where(aer => this.Action.Assets.None(a => a.Equals(aer.Asset)))
                                  .Each(aer => this.Action.AddAsset(aer.Asset));
        this.Validate();
        this.SaveCrashRecovery();
    }

    private void Validate()
    {
        // Continue is enabled only while the action has any entered items. Here it is refreshed
        // only after assets are saved.
        this.Adapter.CanContinue = this.Action.HasEnteredItems;
    }

    /// <summary>
    /// Handles a hardware scan in order: validation, then resolution, then alerts, then save. The
    /// validator returns null to reject a scan and is given the user-notification and toast
    /// callbacks to use.
    /// </summary>
    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        this.Adapter.LastAddedAssetIdentifier = null;
        var assetEntry = this.assetEntryValidator.ValidateHardwareScan(
            value,
            this.Action.Assets,
            this.NotifyUser,
            s => this.Adapter.ShowToast(s));

        if (assetEntry == null)
        {
            return;
        }

        // The last serialized asset entered, or null when none has been entered, is passed to the
        // resolver as the previous entry.
        var previousEntry = this.Action.Assets.LastOrDefault();
        var assetEntryResult = await this.assetEntryService.ResolveAsset(
            this.Action,
            assetEntry.Tag,
            assetEntry.SerialNumber,
            previousEntry,
            fetchContainerChildren: ScanOptions.FetchContainerChildren,
            notifyUser: true);

        if (assetEntryResult.HasError)
        {
            this.Adapter.ShowToast(assetEntryResult.ErrorMessage);

            // The user is notified here only when the resolver has not already done so, so one
            // failed scan does not raise two notifications.
            if (assetEntryResult.HasNotNotified)
            {
                this.NotifyUser(false);
            }

            return;
        }

        // When alerts are skipped, the asset is flagged as having skipped both its lookup alert
        // and its note alert. Otherwise the alerts are processed before saving.
        if (this.ShouldSkipAssetAlerts(tagType))
        {
            if (assetEntryResult.Asset != null)
            {
                assetEntryResult.Asset.WasLookupAlertSkipped = true;
                assetEntryResult.Asset.WasAssetNoteAlertSkipped = true;
            }
        }
        else
        {
            await this.assetAlertDisplayService.ProcessAlerts(this.Adapter, assetEntryResult, null);
        }

        // Wrapped in a one-element list so the hardware path shares the duplicate check,
        // validation and crash-recovery save used by the scan modal.
        this.SaveAssets([assetEntryResult]);
        this.UpdateItems();
        // Null when the result carries no asset. The identifier is set only after the asset has
        // been saved and the grid rebuilt.
        this.Adapter.LastAddedAssetIdentifier = assetEntryResult.Asset?.DisplayNameWithProductCode;
    }
}
