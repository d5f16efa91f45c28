using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Services;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// The camera scan of a delivery: each barcode read (by the camera, a hardware scanner or a
/// simulated scan) is added to the delivery's items in the chosen mode, ship or return, as the
/// delivery list adds its scans; key in goes to the manual entry. Done or back hands the items back.
/// </summary>
public class DeliveryScanController : BaseModalController<IDeliveryScanAdapter, DeliveryScanController>
{
    private readonly IBarcodeScanner barcodeScanner;
    private readonly INavigationProvider navigationProvider;
    private readonly DeliveryItemService deliveryItemService;
    private ShipReturnMode entryMode = ShipReturnMode.Ship;

    public DeliveryScanController(IDeliveryScanAdapter adapter, List<IEnteredItem> existingItems) : base(adapter)
    {
        barcodeScanner = IoC.Resolve<IBarcodeScanner>();
        navigationProvider = IoC.Resolve<INavigationProvider>();
        deliveryItemService = new DeliveryItemService(Adapter, existingItems, NotifyUser);
    }

    public static void Create(IDeliveryScanAdapter adapter, IEnumerable<IEnteredItem> existingItems)
    {
        _ = new DeliveryScanController(adapter, existingItems?.ToList());
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.Always;
        await base.InitializeAsync();

        Adapter.ViewTitle = LocalizableStrings.ViewTitleScanAssets;
        Adapter.OnSimulatedScan = Scan;
        Adapter.SetEntryMode = SetEntryMode;
        Adapter.KeyIn = KeyIn;
        Adapter.DoneAsync = Done;
        Adapter.CancelAsync = Done;
        Adapter.ActivateTorch = () =>
        {
            barcodeScanner.ToggleTorch();
            Adapter.IsTorchActive = barcodeScanner.IsTorchActive;
        };
        Adapter.ZoomChange = barcodeScanner.ZoomChange;
        Adapter.SetBarcodeScanHook = () => barcodeScanner.OnBarcodeScan = Scan;
        Adapter.SetBarcodeScanHook();

        await barcodeScanner.Initialize(Adapter);
        await barcodeScanner.Start();
        SetEntryMode(ShipReturnMode.Ship);
    }

    protected override async Task DestroyAsync()
    {
        await barcodeScanner.Stop();
        await base.DestroyAsync();
    }

    protected override Task HardwareScanReceived(string value, TagType tagType) => Scan(value);

    private void SetEntryMode(ShipReturnMode mode)
    {
        entryMode = mode;
        Adapter.EntryMode = mode;
        UpdateScreen();
    }

    private async Task Scan(string value)
    {
        Adapter.ErrorMessage = null;
        if (value.DoesNotHaveValue())
        {
            NotifyUser(false);
            Adapter.ErrorMessage = LocalizableStrings.ErrorScanning;
            return;
        }

        var tag = new Tag { Value = value.ScrubAsTagNumber(), EntryMethod = EntryMethod.Scanned, TagType = TagType.Barcode };
        var result = await deliveryItemService.AddAsset(tag, null, entryMode == ShipReturnMode.Ship, barcodeScanner);
        if (result.HasError)
        {
            Adapter.ErrorMessage = result.ErrorMessage;
            if (result.HasNotNotified)
            {
                NotifyUser(false);
            }

            return;
        }

        if (result.HasNotNotified)
        {
            NotifyUserDeliverySuccess(entryMode);
        }

        Adapter.LastAddedAssetEntryMode = entryMode;
        UpdateScreen();
        SaveCrashRecovery(deliveryItemService.Items.OfType<AssetEntry>());
    }

    private async Task KeyIn()
    {
        await barcodeScanner.Stop();
        var items = await navigationProvider.ShowModalAsync<List<IEnteredItem>>(Adapter, MobileViews.DeliveryManualAssetEntry, null, deliveryItemService.Items, false);
        deliveryItemService.SetItems(items ?? deliveryItemService.Items, true);
        await barcodeScanner.Start();
        UpdateScreen();
    }

    private async Task Done()
    {
        await barcodeScanner.Stop();
        Adapter.SuccessAndDismiss(deliveryItemService.Items);
    }

    private void UpdateScreen()
    {
        var shipCount = deliveryItemService.ShipCount;
        var returnCount = deliveryItemService.ReturnCount;
        Adapter.ShowAssetDetails = shipCount + returnCount > 0m;
        Adapter.ShipCount = shipCount.Normalize();
        Adapter.ReturnCount = returnCount.ToCultureString();
        Adapter.LastAddedAssetInfo = deliveryItemService.LastAddedAssetInfo;
    }
}
