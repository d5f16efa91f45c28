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

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// The paperless delivery's entry step: the order's lines with what is delivered and taken back on
/// each. Assets are scanned or keyed in with the delivery's own scan options, so each is classified
/// as it is entered (ship, return or transfer, owner flag, order line, a product code where it has
/// none).
/// </summary>
public partial class DeliveryEnterAssetsController : BaseActionController<IDeliveryEnterAssetsAdapter, DeliveryAction, DeliveryEnterAssetsController>
{
    private readonly INavigationProvider navigationProvider;
    private readonly IPreferencesManager preferencesManager;
    private readonly DeviceConfig deviceConfig;
    private readonly AssetsEntryOptions scanOptions;
    private readonly EnterAssetsHardwareScanSubController hardwareScanHandler;

    public DeliveryEnterAssetsController(IDeliveryEnterAssetsAdapter adapter) : base(adapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
        preferencesManager = IoC.Resolve<IPreferencesManager>();
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        // One options object for the step, as the lookup may mark it to require known assets.
        scanOptions = Action.EnterAssetsOptions.ScanOptions;
        hardwareScanHandler = new EnterAssetsHardwareScanSubController(Adapter, scanOptions)
        {
            NotifyUser = NotifyUser,
            SaveAssets = SaveAssets,
            Refresh = RefreshLineItems
        };
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        Adapter.AcceptRfidScans = RfidScanAcceptance.MultipleScan;
        await base.InitializeAsync();

        // The record can take this as its start (UseFirstEntryDateAsStartDate).
        Action.InitialEnterAssetsDateTime ??= DateTime.UtcNow;

        var grid = Adapter.AssetGridComponent;
        grid.EditEnabled = true;
        grid.ShowActualColumn = true;
        grid.ShowPrices = Action.IsPricingRequired;
        grid.ShowComments = deviceConfig.ShowLineItemCommentsDuringDelivery;

        Adapter.Scan = Scan;
        if (scanOptions.EffectiveKeyInMode != KeyInMode.None)
        {
            Adapter.KeyIn = KeyIn;
        }

        Adapter.ReviewAssets = ReviewAssets;
        Adapter.AddNote = AddNote;

        if (deviceConfig.PhotoCaptureEnabled)
        {
            Adapter.OpenPhotoGallery = OpenPhotoGallery;
        }

        if (deviceConfig.DeliveryEnableSecondaryAddNew)
        {
            Adapter.AddNewAssetShip = () => AddNewAsset(true);
            Adapter.AddNewAssetReturn = () => AddNewAsset(false);
        }

        // The comments are offered only when the order has some.
        if (Action.Order?.PaymentCollectionComments.HasValue() == true)
        {
            Adapter.ViewPaymentCollectionComments = ViewPaymentCollectionComments;
        }

        InitializeLineItemsAndMenu();

        Adapter.LastAddedAssetIdentifier = null;
        RefreshLineItems();

        // As on the standard delivery, the scan screen opens by itself once, on an empty delivery,
        // unless the hardware scanner is preferred.
        if (!preferencesManager.PrefersHardwareScanner && !Action.ScanScreenShown && Action.Assets.None())
        {
            Action.ScanScreenShown = true;
            await Scan();
        }
    }

    protected override void Refresh()
    {
        base.Refresh();
        RefreshLineItems();
    }

    /// <summary>
    /// Shows the order's lines with the delivery's entries on them (entries that fit no line on
    /// lines of their own) and what depends on the entries. Every change to the entries ends here.
    /// </summary>
    private void RefreshLineItems()
    {
        var lineItems = Action.GetSelectedOrderLineItems().ToList();
        Adapter.AssetGridComponent.LineItems = lineItems;
        Adapter.EnableDeliverAllHardGoods = lineItems.Any(IsHardGoodLineItemWithNothingDelivered);
        Adapter.WarningMessage = Action.HasBulkTankReturns ? LocalizableStrings.HasBulkTankReturnsWarning : null;
        Adapter.ShowTransferringAssetsAlert = Action.IsTransferringAssetsFromRelatedHolders;
        // Continuing needs at least one entered item.
        Adapter.CanContinue = Action.HasEnteredItems;
    }

    /// <summary>
    /// Refreshes the lines and saves progress for crash recovery.
    /// </summary>
    private void OnEntriesChanged()
    {
        RefreshLineItems();
        SaveCrashRecovery();
    }

    private async Task Scan()
    {
        await GetAssetsUsing(Action.EnterAssetsOptions.ScanAssetsView);
    }

    private async Task KeyIn()
    {
        await GetAssetsUsing(MobileViews.ManualAssetEntry);
    }

    private async Task GetAssetsUsing(MobileViews view)
    {
        var results = await navigationProvider.ShowModalAsync<List<ItemEntryResult>>(Adapter, view, scanOptions, Action.AllEnteredItems.ToList());

        // A cancelled entry screen gives null and changes nothing.
        if (results == null)
        {
            return;
        }

        await SaveAssets(results);
        RefreshLineItems();
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        await hardwareScanHandler.OnHardwareScan(value, tagType, Action.Assets.ToList());
    }

    /// <summary>
    /// The entered assets, classified as they were entered, go onto the delivery.
    /// </summary>
    private Task SaveAssets(IEnumerable<ItemEntryResult> results)
    {
        var assets = results.Where(r => r.Asset != null).Select(r => r.Asset).ToList();
        foreach (var asset in assets)
        {
            Action.AddAsset(asset);
        }

        if (assets.Any())
        {
            Adapter.LastAddedAssetIdentifier = assets.Last().DisplayNameWithProductCode;
        }

        SaveCrashRecovery();
        return Task.CompletedTask;
    }

    private async Task AddNewAsset(bool isShip)
    {
        // Taken before the workflow starts so the saved record covers the time spent in it.
        var started = DateTime.UtcNow;
        var data = new SecondaryAddNewRequest
        {
            ProductCode = Action.GetActionData<ProductCode>(ActionDataType.ProductCode),
            OtherAssetsOnAction = Action.Assets.ToList()
        };
        var result = await navigationProvider.StartSecondaryWorkflow<SecondaryAddNewResult>(Adapter, SecondaryWorkflowType.SecondaryAddNew, null, data);
        if (result == null)
        {
            return;
        }

        await SecondaryWorkflowPersistence.SaveSecondaryAddNewRecord(Adapter, result, started, Action);
        // The direction comes from the menu item chosen and is set after the record has been saved.
        result.Asset.IsShip = isShip;
        Action.AddAsset(result.Asset);
        Adapter.LastAddedAssetIdentifier = result.Asset.DisplayNameWithProductCode;
        OnEntriesChanged();
    }

    private async Task ReviewAssets()
    {
        var result = await navigationProvider.ShowModalAsync<DeliveryReviewItemsData>(Adapter, MobileViews.DeliveryReviewItems, null,
            new DeliveryReviewItemsData(Action), false);
        if (result == null)
        {
            return;
        }

        Action.SetEnteredItems(result.AllEnteredItems);
        OnEntriesChanged();
    }

    private async Task AddNote()
    {
        var notes = await navigationProvider.ShowModalAsync<string>(Adapter, MobileViews.EnterNote, null,
            Action.GetActionData<string>(ActionDataType.RecordNotes));

        // Null means the note editor was cancelled, so the stored notes stay.
        if (notes != null)
        {
            Action.SetActionData(ActionDataType.RecordNotes, notes);
            SaveCrashRecovery();
        }
    }

    private async Task OpenPhotoGallery()
    {
        await navigationProvider.ShowModalAsync(Adapter, MobileViews.PhotoGalleryModal, new PhotoGalleryOptions
        {
            PhotoGalleryModalType = PhotoGalleryModalType.Delivery,
        }, null, false);
    }

    private async Task ViewPaymentCollectionComments()
    {
        await navigationProvider.ShowModalAsync<string>(Adapter, MobileViews.OrderNotes, null,
            new OrderNotes { Label = LocalizableStrings.LabelComments, Notes = Action.Order.PaymentCollectionComments });
    }
}
