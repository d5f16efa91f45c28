/*
 * Records the items shipped to and returned from a customer on the current delivery action.
 * InitializeAsync wires the adapter callbacks. Each entry path writes its result into Action: scan
 * and key-in modals, hardware or RFID scans, product and hard-good quantity entry, secondary
 * add-new and review. Each path then refreshes the adapter totals and saves crash recovery, mostly
 * through OnAssetsUpdated. The shared field currentScanMode decides whether hardware-scanned
 * assets count as shipped and which feedback is played.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TelviNix.Mobile.Data;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.UI.Controllers;

public class DeliveryListController : BaseActionController<IDeliveryListAdapter, BaseDeliveryAction, DeliveryListController>
{
    private readonly INavigationProvider navigationProvider;
    private readonly IPreferencesManager preferencesManager;
    private readonly Core.AssetEntryValidator assetEntryValidator;
    private readonly DeliveryItemService deliveryItemService;
    private readonly IVibrationProvider vibrationProvider;
    private readonly DeviceConfig deviceConfig;
    /// <summary>
    /// Set only through SetEntryMode, so it keeps its default value unless the hardware-scanner
    /// preference set it to Ship during initialization.
    /// </summary>
    private ShipReturnMode currentScanMode;

    /// <summary>
    /// RefreshAdapter returns early until this is set, so refresh calls made before initialization
    /// finishes leave the adapter untouched.
    /// </summary>
    private bool initialized;

    /// <summary>
    /// Public static product code carrying the localized unidentified-asset group name and a null
    /// description.
    /// </summary>
    public static readonly ProductCode UnidentifiedProductCode = new()
    {
        Name = LocalizableStrings.UnidentifiedAssetGroup,
        Description = null
    };

    public DeliveryListController(IDeliveryListAdapter adapter) : base(adapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
        preferencesManager = IoC.Resolve<IPreferencesManager>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        assetEntryValidator = IoC.Resolve<Core.AssetEntryValidator>();
        vibrationProvider = IoC.Resolve<IVibrationProvider>();
        // Before each hardware scan the service's item list is reloaded from AllEnteredItems, and
        // it reports feedback through the same NotifyUser callback.
        deliveryItemService = new DeliveryItemService(Adapter, null, NotifyUser);
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        Adapter.AcceptRfidScans = RfidScanAcceptance.MultipleScan;
        await base.InitializeAsync();

        Adapter.Scan = Scan;
        Adapter.KeyIn = KeyIn;
        Adapter.ReviewAssets = ReviewAssets;

        if (deviceConfig.PhotoCaptureEnabled)
        {
            Adapter.OpenPhotoGallery = OpenPhotoGallery;
        }

        Adapter.LastAddedAssetIdentifier = null;
        Adapter.ShowHardwareScanViews = preferencesManager.PrefersHardwareScanner;

        if (deviceConfig.DeliveryEnableSecondaryAddNew)
        {
            Adapter.AddNewAssetShip = () => AddNewAsset(ShipReturnMode.Ship);
            Adapter.AddNewAssetReturn = () => AddNewAsset(ShipReturnMode.Return);
        }
            
        // True when non-serialized entry is allowed (limit above zero) or hard goods are enabled;
        // with neither, AddProduct would build an empty search type set.
        if (deviceConfig is { MaxNSUserCanEnterAtATime: > 0 } or { IsHardGoodsEnabled: true })
        {
            Adapter.AddProduct = AddProduct;
        }

        // Ship and Return toggles exist only for hardware-scanner users, who start in Ship mode
        // with no sound or vibration.
        if (preferencesManager.PrefersHardwareScanner)
        {
            SetEntryMode(ShipReturnMode.Ship, false);
            Adapter.Ship = Ship;
            Adapter.Return = Return;
        }

        // Set before RefreshAdapter so this first refresh actually fills the totals.
        initialized = true;

        RefreshAdapter();

        // The scan modal opens automatically at most once per action; the flag lives on the
        // action, so returning to an action that already has assets or has shown it does not
        // reopen it.
        if (!preferencesManager.PrefersHardwareScanner && !Action.ScanScreenShown && Action.Assets.None())
        {
            Action.ScanScreenShown = true;
            await Scan();
        }
    }

    private async Task AddProduct()
    {
        // Current lines are passed to the workflow: non-serialized items keyed by product code and
        // ship flag, hard goods by their product code only.
        var existingLineItems = Action.NotScannedAssets.Select(ns => new LoadLineItem
        {
            ProductCode = ns.ProductCode,
            NonSerializedAssetQuantity = ns.Quantity,
            IsShip = ns.IsShip
        }).Concat(Action.HardGoods.Select(hg => new LoadLineItem
        {
            HardGoodProductCode = hg.HardGoodProductCode,
            NonSerializedHardGoodQuantity = hg.Quantity
        }));

        // For example, a limit of 0 with hard goods enabled gives only HardGoods; a limit of 5
        // with hard goods enabled gives both flags.
        var searchTypes = deviceConfig.MaxNSUserCanEnterAtATime > 0
            ? ProductSearchTypes.ActiveProductCodes
            : default(ProductSearchTypes);

        if (deviceConfig.IsHardGoodsEnabled)
        {
            searchTypes |= ProductSearchTypes.HardGoods;
        }

        var result = await navigationProvider.StartSecondaryWorkflow<ProductEntryResult>(Adapter, SecondaryWorkflowType.SelectProductAndQuantityForLoad,
            new SelectProductForLoadOptions
            {
                SearchOptions = SearchOptions.FromProductCodeSearchType(searchTypes,
                    AppData.CurrentAction?.ActionId),
                HideOrderInfo = true,
                MaxNotScannedQuantity = deviceConfig.MaxNSUserCanEnterAtATime,
                ExistingLineItems = existingLineItems,
                EntryMode = AssetEntryMode.ShipAndReturn,
                DisallowFullyTrackedProducts = true
            });

        // A null result leaves the action unchanged; otherwise each returned non-serialized entry
        // replaces its matching line.
        if (result?.NotScannedEntryResult != null)
        {
            foreach (var nsAssetEntry in result.NotScannedEntryResult.Assets)
            {
                SaveNsAssets(nsAssetEntry);
            }
        }

        if (result?.HardGoodEntry != null)
        {
            SaveHardGoods(result.HardGoodEntry);
        }
    }

    private async Task AddNewAsset(ShipReturnMode shipReturnMode)
    {
        // Captured before the workflow opens, so the persisted record covers the time spent in it.
        var started = DateTime.UtcNow;
        var data = new SecondaryAddNewRequest
        {
            ProductCode = AppData.CurrentAction.GetActionData<ProductCode>(ActionDataType.ProductCode),
            OtherAssetsOnAction = Action.Assets.ToList()
        };
        var result = await navigationProvider.StartSecondaryWorkflow<SecondaryAddNewResult>(Adapter, SecondaryWorkflowType.SecondaryAddNew, null, data);
        if (result != null)
        {
            await SecondaryWorkflowPersistence.SaveSecondaryAddNewRecord(Adapter, result, started, Action);
            // The ship flag comes from the button pressed, and is applied after the record is
            // saved and before the asset joins the action.
            result.Asset.IsShip = shipReturnMode == ShipReturnMode.Ship;
            Action.AddAsset(result.Asset);
            OnAssetsUpdated();
        }
    }

    private void SaveNsAssets(NotScannedAssetEntry nsAssetEntry)
    {
        // A match needs both the same product code id and the same ship flag, so shipping and
        // returning one product are separate lines; SingleOrDefault throws if two lines match.
        var nsAsset = Action.NotScannedAssets.SingleOrDefault(ns => ns.ProductCode.Id == nsAssetEntry.ProductCode.Id && ns.IsShip == nsAssetEntry.IsShip);
        if (nsAsset != null)
        {
            Action.RemoveNotScannedAsset(nsAsset);
        }

        // Remove-then-add replaces the line: an entry of quantity 3 puts a new line at the head,
        // and quantity 0 just deletes the old one.
        if (nsAssetEntry.Quantity > 0)
        {
            Action.AddNotScannedAssetToHead(nsAssetEntry);
        }

        OnAssetsUpdated();
    }
        
    private void SaveHardGoods(HardGoodEntry hardGoodEntry)
    {
        // Hard goods have no ship/return split, so only the product code id is matched; quantity 0
        // removes the line as with non-serialized items.
        var hardGood = Action.HardGoods.SingleOrDefault(hg => hg.HardGoodProductCodeId == hardGoodEntry.HardGoodProductCodeId);
        if (hardGood != null)
        {
            Action.RemoveHardGood(hardGood);
        }

        if (hardGoodEntry.Quantity > 0)
        {
            Action.AddHardGoodToHead(hardGoodEntry);
        }

        OnAssetsUpdated();
    }

    private void Return()
    {
        SetEntryMode(ShipReturnMode.Return);
    }

    private void Ship()
    {
        SetEntryMode(ShipReturnMode.Ship);
    }

    /// <summary>
    /// The adapter mirrors the mode; when notify is true, Ship plays the normal success sound with
    /// one vibration and Return plays the return sound with a double vibration.
    /// </summary>
    private void SetEntryMode(ShipReturnMode mode, bool notify = true)
    {
        currentScanMode = mode;
        Adapter.CurrentScanMode = mode;
        if (!notify) return;
        if (mode == ShipReturnMode.Ship)
        {
            Adapter.PlaySound(Sound.ScanSuccess);
            vibrationProvider.Vibrate();
        }
        else
        {
            Adapter.PlaySound(Sound.ScanSuccessReturn);
            vibrationProvider.DoubleVibrate();
        }
    }

    private async Task ReviewAssets()
    {
        var result = await navigationProvider.ShowModalAsync<DeliveryReviewItemsData>(Adapter, MobileViews.DeliveryReviewItems, null,
            new DeliveryReviewItemsData(Action), false);

        AssetsReviewed(result);
    }

    private async Task OpenPhotoGallery()
    {
        await navigationProvider.ShowModalAsync(Adapter, MobileViews.PhotoGalleryModal, new PhotoGalleryOptions
        {
            PhotoGalleryModalType = PhotoGalleryModalType.Delivery,
        }, null, false);
    }

    /// <summary>
    /// The review modal's items replace the action's entered items wholesale, followed by the same
    /// refresh and crash-recovery save as OnAssetsUpdated.
    /// </summary>
    private void AssetsReviewed(DeliveryReviewItemsData deliveryReviewItemsData)
    {
        Action.SetEnteredItems(deliveryReviewItemsData.AllEnteredItems);
        RefreshAdapter();
        SaveCrashRecovery(null);
    }

    private void UpdateItems(IEnumerable<IEnteredItem> items)
    {
        // A null modal result becomes an empty list, so the action's entered items are replaced
        // with none.
        if (items == null)
        {
            items = new List<IEnteredItem>();
        }
        Action.SetEnteredItems(items);
        OnAssetsUpdated();
    }

    private void OnAssetsUpdated()
    {
        RefreshAdapter();
        SaveCrashRecovery(null);
    }

    private void Validate()
    {
        // Continuing is allowed only once the action has at least one entered item.
        Adapter.CanContinue = Action.HasEnteredItems;
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();
        RefreshAdapter();
    }

    private void RefreshAdapter()
    {
        if (!initialized)
        {
            return;
        }

        if (Action == null)
        {
            return;
        }

        // Ship quantity counts across all entered items, while return quantity counts only items
        // that are IEnteredAsset.
        Adapter.TotalShipQuantity = Action.AllEnteredItems.ShipCount();
        Adapter.TotalReturnQuantity = Action.AllEnteredItems.OfType<IEnteredAsset>().ReturnCount();
        Adapter.WarningMessage = Action.HasBulkTankReturns ? LocalizableStrings.HasBulkTankReturnsWarning : null;

        Validate();
    }

    /// <summary>
    /// Containers flagged SkipAddingContainerToRecord are not among the action's entered items, so
    /// they are appended here for the entry modals and the item service to see.
    /// </summary>
    private List<IEnteredItem> AllEnteredItems => Action.AllEnteredItems
        .Concat(Action.Containers.Where(c => c.SkipAddingContainerToRecord)).ToList();

    private async Task Scan()
    {
        var items = await navigationProvider.ShowModalAsync<List<IEnteredItem>>(Adapter, MobileViews.DeliveryScan, null, AllEnteredItems, false);
        UpdateItems(items);
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        Adapter.LastAddedAssetIdentifier = null;
        // Only failures are signalled here; success feedback depends on the add result below.
        Action<bool> notify = success =>
        {
            if (!success)
            {
                NotifyUser(false);
            }
        };
        // A null result means the scan was rejected, and the validator has already reported it
        // through notify or the toast callback.
        var options = assetEntryValidator.ValidateHardwareScan(value, null, notify, Adapter.ShowToast);
        if (options == null)
        {
            return;
        }
        var tag = new Tag
        {
            Value = value.ScrubAsTagNumber(),
            EntryMethod = EntryMethod.Scanned,
            TagType = tagType,
        };
            
        deliveryItemService.SetItems(AllEnteredItems, false);
        var result = await deliveryItemService.AddAsset(tag, null, currentScanMode == ShipReturnMode.Ship, null);
        // Feedback is given here only when the service has not already given it, so a scan never
        // signals twice.
        if (!result.HasError)
        {
            if (result.HasNotNotified)
            {
                NotifySuccess();
            }

            Adapter.LastAddedAssetIdentifier = deliveryItemService.LastAddedAssetInfo;
            UpdateItems(deliveryItemService.Items);
        }
        else if (result.HasNotNotified)
        {
            NotifyUser(false);
            Adapter.ShowToast(result.ErrorMessage);
        }
    }

    private void NotifySuccess()
    {
        // Return-mode success uses the same return sound and double vibration as switching into
        // Return mode.
        if (currentScanMode == ShipReturnMode.Ship)
        {
            NotifyUser(true);
        }
        else
        {
            Adapter.PlaySound(Sound.ScanSuccessReturn);
            vibrationProvider.DoubleVibrate();
        }
    }

    /// <summary>
    /// Works like Scan, but opens the manual entry view; its result goes through UpdateItems the
    /// same way.
    /// </summary>
    private async Task KeyIn()
    {
        var items = await navigationProvider.ShowModalAsync<List<IEnteredItem>>(Adapter, MobileViews.DeliveryManualAssetEntry, null, AllEnteredItems, false);
        UpdateItems(items);
    }
}
