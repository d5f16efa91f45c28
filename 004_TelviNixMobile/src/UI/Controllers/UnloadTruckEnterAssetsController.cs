/*
 * Drives the unload-truck screen, where a user records what comes off a truck against the
 * inventory the server expects for that trip and truck. Initialization sets how scans are
 * accepted, wires adapter callbacks, configures the grid and then fetches the expected inventory.
 * Until that fetch succeeds, Continue stays disabled and asset entry is refused, and a later
 * network reconnect retries the fetch. Each way of entering items (hardware scans, camera, key-in,
 * product and quantity workflows, swipe-to-complete and the review modal) changes the action's
 * collections and then calls UpdateLineItems, which rebuilds the grid from expected plus entered
 * quantities and saves crash recovery.
 */
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data;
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
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.UI.Controllers;

public class UnloadTruckEnterAssetsController : BaseActionController<IUnloadTruckEnterAssetsAdapter,
    UnloadTruckAction, UnloadTruckEnterAssetsController>
{
    private readonly INavigationProvider navigationProvider;
    private readonly DeviceConfig deviceConfig;
    private readonly IEventTracker eventTracker;
    private readonly AssetEntryValidator assetEntryValidator;
    private readonly AssetEntryService assetEntryService;
    private readonly ProductCodeRepository productCodeRepository;
    private readonly HardGoodProductCodeRepository hardGoodProductCodeRepository;
    /// <summary>
    /// Null until a fetch succeeds; Validate, HandleAssetEntry and OnNetworkConnected all treat
    /// null as "not loaded yet".
    /// </summary>
    private TruckExpectedUnloadInventoryResult expectedInventory;
    /// <summary>
    /// Set only after InitializeAsync has finished, including the first inventory load, so that
    /// OnNetworkConnected ignores reconnects that arrive earlier.
    /// </summary>
    private bool initialized;

    public UnloadTruckEnterAssetsController(IUnloadTruckEnterAssetsAdapter adapter) : base(adapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        eventTracker = IoC.Resolve<IEventTracker>();
        assetEntryValidator = IoC.Resolve<AssetEntryValidator>();
        // Built here rather than resolved from IoC because it takes this controller's adapter and
        // the action's scan options.
        assetEntryService = new AssetEntryService(Adapter, Action.EnterAssetsOptions.ScanOptions);
        productCodeRepository = IoC.Resolve<ProductCodeRepository>();
        hardGoodProductCodeRepository = IoC.Resolve<HardGoodProductCodeRepository>();
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        Adapter.AcceptRfidScans = RfidScanAcceptance.MultipleScan;

        await base.InitializeAsync();

        // These callbacks are bound after base initialization; each one ends up changing Action
        // and rebuilding the grid.
        Adapter.Scan = Scan;
        Adapter.KeyIn = KeyIn;
        Adapter.AddProduct = OnAddProduct;
        Adapter.LoadItemsGridComponent.LineItemSelected = OnLineItemSelected;
        Adapter.LoadItemsGridComponent.SetHardGoodsCompleted = OnSetHardGoodsCompleted;

        Adapter.LoadItemsGridComponent.OrderedLabel = LocalizableStrings.LabelExpected;
        Adapter.LoadItemsGridComponent.EditEnabled = true;

        // Swipe-to-complete is only offered when expected values are visible, because completing a
        // line by swipe copies its expected quantity (see OnSetHardGoodsCompleted).
        if (deviceConfig.HideExpectedValuesInUnloadTruck)
        {
            Adapter.LoadItemsGridComponent.HideOrderInfo();
        }
        else
        {
            Adapter.LoadItemsGridComponent.SwipeEnabled = true;
            Adapter.LoadItemsGridComponent.SwipeItemText = LocalizableStrings.UnloadX0HardGoods;
            Adapter.LoadItemsGridComponent.CanSwipeToComplete = IsHardGoodLineItemWithNoItems;
        }

        Adapter.LastAddedAssetIdentifier = null;
        Adapter.ReviewItems = ReviewItems;

        // Runs before initialized is set, so a reconnect during this load does not start a second
        // fetch.
        await LoadExpectedInventory();
        initialized = true;
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();

        // Re-evaluates Continue after each refresh, since the inventory may have loaded or failed
        // since the last check.
        Validate();
    }

    /// <summary>
    /// Continue depends only on whether expected inventory has loaded; the entered quantities do
    /// not affect it.
    /// </summary>
    private void Validate()
    {
        var hasInventory = expectedInventory != null;

        Adapter.CanContinue = hasInventory;
    }

    /// <summary>
    /// A null line item returns false.
    /// </summary>
    private bool IsHardGoodLineItemWithNoItems(LoadLineItem lineItem)
    {
        // we only want to allow swiping to complete hard goods whose quantity is zero and that also do not
        // require a lot to be selected in order to continue
        return lineItem != null && lineItem.IsHardGoodsLineItem && lineItem.ActualQuantity == 0 &&
               !lineItem.HardGoodProductCode.IsLotNumberRequiredDuringPick;
    }

    protected override async Task OnNetworkConnected()
    {
        await base.OnNetworkConnected();

        if (!initialized)
        {
            return; // this method can fire before initialized is completed.
        }

        // Only retries when an earlier load failed or was skipped while offline; inventory that is
        // already loaded is not fetched again.
        if (expectedInventory == null)
        {
            await LoadExpectedInventory();
        }

        Validate();
    }

    protected override async Task OnNetworkDisconnected()
    {
        await base.OnNetworkDisconnected();

        Validate();
    }

    /// <summary>
    /// When offline, DeviceIsOffline shows a toast and expectedInventory keeps its current value,
    /// so a first load leaves it null until a reconnect.
    /// </summary>
    private async Task LoadExpectedInventory()
    {
        if (DeviceIsOffline())
        {
            Validate();
            return;
        }

        await Adapter.ShowProgressIndicatorFor(async () =>
            {
                // Retrieve the expected inventory for the truck
                var service = IoC.Resolve<TrucksService>();
                ApiResponse<TruckExpectedUnloadInventoryResult> apiResponse =
                    await service.GetExpectedInventoryForUnload(Action.TripNumber, Action.Truck.TId);

                // On failure expectedInventory is not overwritten, so Continue stays disabled on a
                // first load and the next reconnect tries again.
                if (apiResponse.IsInvalid)
                {
                    Adapter.ShowToast(LocalizableStrings.RetrieveExpectedInventoryFailure);
                    Validate();
                    return;
                }

                expectedInventory = apiResponse.Data;
                // The grid is only built once inventory exists; entries made before then were
                // refused by HandleAssetEntry.
                UpdateLineItems();
            },
            message: LocalizableStrings.RetreivingExpectedTruckInventory);
    }

    /// <summary>
    /// Rebuilds every line from scratch on each call, so quantities are never carried over from the
    /// previous grid. Example: 3 of product A expected, two A tags scanned and 1 A entered as not
    /// scanned gives one A line with ordered 3, serialized 2 and non-serialized 1.
    /// </summary>
    private void UpdateLineItems()
    {
        List<LoadLineItem> lineItems = GetLineItems();

        // Add the serialized asset entries received from the hardware scanner that match a expected product code.
        // Entries without a product code (unknown tags) are left off the lines, since they cannot form one.
        foreach (AssetEntry asset in Action.Assets.Where(a => a.ProductCode != null))
        {
            // A scanned product code with no expected line gets a new unexpected line starting at
            // 1; later scans of the same code increment it.
            LoadLineItem lineItem = lineItems.SingleOrDefault(li => li.ProductCode?.Id == asset.ProductCode.Id);

            if (lineItem == null)
            {
                lineItem = new LoadLineItem
                {
                    ProductCode = asset.ProductCode,
                    SerializedAssetQuantity = 1
                };

                lineItems.Add(lineItem);
            }
            else
            {
                lineItem.SerializedAssetQuantity++;
            }
        }

        // Add not scanned items that match an expected product code.
        foreach (NotScannedAssetEntry ns in Action.NotScannedAssets)
        {
            // A new line starts at zero, so the += below sets its non-serialized quantity to this
            // entry's quantity.
            LoadLineItem lineItem = lineItems.FirstOrDefault(li => li.ProductCode?.Id == ns.ProductCode.Id);

            if (lineItem == null)
            {
                lineItem = new LoadLineItem
                {
                    ProductCode = ns.ProductCode
                };

                lineItems.Add(lineItem);
            }

            lineItem.NonSerializedAssetQuantity += ns.Quantity;
        }

        // Add hard goods that match an expected product code.
        foreach (HardGoodEntry hg in Action.HardGoods)
        {
            // Hard goods match on the hard-good product code id, so they never merge into asset
            // lines that share a product code.
            LoadLineItem lineItem = lineItems.FirstOrDefault(li => li.HardGoodProductCode?.Id == hg.HardGoodProductCodeId);

            if (lineItem == null)
            {
                lineItem = new LoadLineItem
                {
                    HardGoodProductCode = hg.HardGoodProductCode
                };

                lineItems.Add(lineItem);
            }

            lineItem.NonSerializedHardGoodQuantity += hg.Quantity;
        }

        Adapter.LoadItemsGridComponent.LineItems = lineItems;

        // Both totals are summed across expected and unexpected lines.
        var actualTotal = lineItems.Sum(i => i.ActualQuantity);
        Adapter.LoadItemsGridComponent.ActualTotal = actualTotal;
        Adapter.LoadItemsGridComponent.OrderedTotal = lineItems.Sum(i => i.OrderedQuantity);

        Validate();
        // Crash recovery is saved after every rebuild, so the stored state follows each change to
        // the entries.
        SaveCrashRecovery();
    }

    /// <summary>
    /// Returns lines carrying only expected quantities, or an empty list while no inventory is
    /// loaded. UpdateLineItems adds the entered quantities on top, and OnAddProduct passes these
    /// expected-only lines to its workflow.
    /// </summary>
    private List<LoadLineItem> GetLineItems()
    {
        List<LoadLineItem> results = new List<LoadLineItem>();

        // Retrieve the expected inventory that was returned from the server
        results.AddRange(expectedInventory?.ExpectedAssets?
            .Select(a => new LoadLineItem
            {
                ProductCode = GetProductCode(a.ProductCodeTId),
                OrderedAssetQuantity = a.Quantity
            }) ?? Array.Empty<LoadLineItem>());

        results.AddRange(expectedInventory?.ExpectedHardGoods?
            .Select(hg => new LoadLineItem
            {
                HardGoodProductCode = GetHardGoodProductCode(hg.ProductCodeTId),
                OrderedHardGoodQuantity = hg.Quantity
            }) ?? Array.Empty<LoadLineItem>());

        return results.OrderBy(i => i.ProductCode?.Name).ToList(); ;
    }

    private ProductCode GetProductCode(int productCodeId)
    {
        return productCodeRepository.Get(productCodeId);
    }

    private HardGoodProductCode GetHardGoodProductCode(int productCodeId)
    {
        return hardGoodProductCodeRepository.Get(productCodeId);
    }

    /// <summary>
    /// The search includes hard goods only when the device config enables them; the returned result
    /// goes through the same handling as a selected line.
    /// </summary>
    private async Task OnAddProduct()
    {
        ProductEntryResult result =
            await navigationProvider.StartSecondaryWorkflow<ProductEntryResult>(
                Adapter,
                SecondaryWorkflowType.SelectProductAndQuantityForLoad,
                new SelectProductForLoadOptions
                {
                    ExistingLineItems = GetLineItems(),
                    SearchOptions = deviceConfig.IsHardGoodsEnabled
                        ? SearchOptions.AllProductCodesAndHardGoods(AppData.CurrentAction?.ActionId)
                        : SearchOptions.AllProductCodes(AppData.CurrentAction?.ActionId),
                    DisallowFullyTrackedProducts = false,
                    DisallowExternallyPickedItems = false,
                    DisallowBulkTanks = false,
                    HideOrderInfo = deviceConfig.HideExpectedValuesInUnloadTruck
                });

        HandleProductEntryResult(result);
    }

    private async Task OnLineItemSelected(LoadLineItem item)
    {
        // The quantity workflow is limited to the one line that was tapped, and that line is also
        // passed as the workflow's extra argument.
        SelectProductForLoadOptions options = new()
        {
            SelectedLineItems = new[] { item },
            HideOrderInfo = deviceConfig.HideExpectedValuesInUnloadTruck
        };

        ProductEntryResult result =
            await navigationProvider.StartSecondaryWorkflow<ProductEntryResult>(
                Adapter,
                SecondaryWorkflowType.SelectQuantityForLoad,
                options,
                item);

        HandleProductEntryResult(result);
    }

    /// <summary>
    /// A null result skips both branches and only rebuilds the grid.
    /// </summary>
    private void HandleProductEntryResult(ProductEntryResult result)
    {
        if (result?.NotScannedEntryResult != null)
        {
            // Handle any non serialized asset that was ordered
            result.NotScannedEntryResult.Assets?.Each(AddOrUpdateNotScannedAsset);

            if (result.LotNumberQuantities != null)
            {
                // Lot quantities are attached to the product code of the first returned asset and
                // cast to int for the asset entry type.
                Action.SetLotNumberQuantities(result.NotScannedEntryResult.Assets?.First().ProductCode,
                    result.LotNumberQuantities
                        .Select(l => new LotNumberWithQuantity { LotNumber = l.LotNumber, Quantity = (int)l.Quantity })
                        .ToList());
            }
        }

        if (result?.HardGoodEntry != null)
        {
            AddOrUpdateHardGood(result.HardGoodEntry);

            if (result.LotNumberQuantities != null)
            {
                // Hard-good lot quantities are passed through without conversion.
                Action.SetLotNumberQuantities(result.HardGoodEntry.HardGoodProductCode,
                    result.LotNumberQuantities);
            }
        }

        UpdateLineItems();
    }

    private void AddOrUpdateNotScannedAsset(NotScannedAssetEntry nsAssetEntry)
    {
        // Entries are matched by product code id, so each product code holds at most one
        // not-scanned entry here.
        NotScannedAssetEntry notScannedAssetEntry = Action.NotScannedAssets
            .SingleOrDefault(nsa => nsa.ProductCode.Id == nsAssetEntry.ProductCode.Id);

        if (notScannedAssetEntry != null)
        {
            // Handle the case where the user set a non-scanned item's quantity to 0
            if (nsAssetEntry.Quantity == 0)
            {
                Action.RemoveNotScannedAsset(notScannedAssetEntry);
                return;
            }

            // A non-scanned asset quantity was entered, so...replace the existing one with the newly entered one
            notScannedAssetEntry.Quantity = nsAssetEntry.Quantity;
        }
        else
        {
            // A non-scanned product quantity was entered, so add it.
            if (nsAssetEntry.Quantity > 0)
            {
                Action.AddNotScannedAsset(nsAssetEntry);
            }
        }
    }

    private void AddOrUpdateHardGood(HardGoodEntry hardGoodEntry)
    {
        // Matches the existing entry's id against the incoming entry's product code object, not
        // its id field.
        HardGoodEntry existingEntry = Action.HardGoods
            .SingleOrDefault(hg => hg.HardGoodProductCodeId == hardGoodEntry.HardGoodProductCode.Id);

        if (existingEntry != null)
        {
            // Handle the case where the user set a hard good quantity to zero
            if (hardGoodEntry.Quantity == 0)
            {
                Action.RemoveHardGood(existingEntry);
                return;
            }

            // Replace the existing hard good entry quantity with the newly entered one
            existingEntry.Quantity = hardGoodEntry.Quantity;
        }
        else
        {
            // A new hard good is added whatever its quantity, including 0, unlike the not-scanned
            // asset path.
            Action.AddHardGood(hardGoodEntry);
        }
    }

    /// <summary>
    /// Shows the offline toast as a side effect whenever it returns true.
    /// </summary>
    private bool DeviceIsOffline()
    {
        if (IsOffline())
        {
            Adapter.ShowToast(LocalizableStrings.NetworkOffline);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Completing a hard-good line sets its entry to the expected quantity. Example: 12 expected
    /// gives an entry of 12, either created here or overwriting the existing quantity. Nothing
    /// changes while offline.
    /// </summary>
    private Task OnSetHardGoodsCompleted(LoadLineItem lineItem)
    {
        if (IsOffline())
        {
            Adapter.ShowToast(LocalizableStrings.NetworkOffline);
            return Task.CompletedTask;
        }

        eventTracker.TrackEvent("Swipe Unload Truck Hard Goods Complete");

        HardGoodEntry hg = Action.HardGoods.SingleOrDefault(hg => hg.HardGoodProductCodeId == lineItem.HardGoodProductCode.Id);

        if (hg == null)
        {
            hg = new HardGoodEntry { HardGoodProductCode = lineItem.HardGoodProductCode };
            Action.AddHardGood(hg);
        }

        hg.Quantity = lineItem.OrderedHardGoodQuantity;

        UpdateLineItems();

        return Task.CompletedTask;
    }
    
    /// <summary>
    /// Presents a modal containing all entered items.
    /// </summary>
    private async Task ReviewItems()
    {
        // The modal returns the full edited list, which replaces every entered item before the
        // grid is rebuilt.
        List<IEnteredItem> results = await navigationProvider.ShowModalAsync<List<IEnteredItem>>(Adapter, MobileViews.ReviewEnteredItems,
            new ReviewEnteredItemsOptions
            {
                AllEnteredItems = Action.AllEnteredItems.ToList()
            });

        Action.SetEnteredItems(results);

        UpdateLineItems();
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        await HandleAssetEntry(AssetEntryMethod.HardwareScanner, value, tagType);
    }

    private async Task Scan()
    {
        await HandleAssetEntry(AssetEntryMethod.Camera);
    }

    private async Task KeyIn()
    {
        await HandleAssetEntry(AssetEntryMethod.Manual);
    }

    /// <summary>
    /// The hardware path validates the tag against assets already entered, then resolves it using
    /// the last entry as context. It returns an empty list on a validation failure, and on a
    /// resolve error it also shows a toast and signals failure. Camera and key-in open a modal and
    /// return whatever list it gives back.
    /// </summary>
    private async Task<List<ItemEntryResult>> RetrieveAssetsToAdd(AssetEntryMethod entryMethod, string tag = null, TagType? tagType = null)
    {
        List<ItemEntryResult> assetsToAdd = new List<ItemEntryResult>();

        if (entryMethod == AssetEntryMethod.HardwareScanner)
        {
            AssetEntry asset = assetEntryValidator.ValidateHardwareScan(tag, Action.Assets, NotifyUser, Adapter.ShowToast);
            
            if (asset == null) 
                return assetsToAdd;
            
            AssetEntry previousEntry = Action.Assets.LastOrDefault();

            ItemEntryResult result = await assetEntryService.ResolveAsset(Action, asset.Tag, asset.SerialNumber, previousEntry);
            if (result.HasError)
            {
                Adapter.ShowToast(result.ErrorMessage);
                NotifyUser(false);
                return assetsToAdd;
            }
           
            assetsToAdd = new List<ItemEntryResult> {result};
        }
        else
        {
            MobileViews view = entryMethod == AssetEntryMethod.Camera
                ? MobileViews.ScanSelection
                : MobileViews.RfidKeyIn;

            assetsToAdd = await navigationProvider
                .ShowModalAsync<List<ItemEntryResult>>(Adapter,
                    view,
                    Action.EnterAssetsOptions.ScanOptions,
                    Action.AllEnteredItems.ToList());
        }

        return assetsToAdd;
    }

    private async Task HandleAssetEntry(AssetEntryMethod entryMethod, string tag = null, TagType? tagType = null)
    {
        // Entries are refused until expected inventory has loaded, so every line can be compared
        // with an expected quantity.
        if (expectedInventory == null)
        {
            Adapter.ShowToast(LocalizableStrings.UnableToAddAssetsDataNotLoaded);
            return;
        }

        // The grid is rebuilt after this even when no assets came back.
        var assetsToAdd = await RetrieveAssetsToAdd(entryMethod, tag, tagType);
        
        SaveAssets(assetsToAdd);
        
        UpdateLineItems();
    }

    private void SaveAssets(IEnumerable<ItemEntryResult> assetEntryResults)
    {
        // A modal can give back null, which adds nothing.
        if (assetEntryResults == null)
            return;
        
        // Results without an Asset are skipped; each remaining asset is appended to the action in
        // order.
        assetEntryResults.Where(aer => aer.Asset != null).Each(aer =>
        {
            Action.AddAsset(aer.Asset);
        });
        
        Validate();
        // Saves crash recovery right after the assets are stored, before the caller rebuilds the
        // grid and saves again.
        SaveCrashRecovery();
    }
}
