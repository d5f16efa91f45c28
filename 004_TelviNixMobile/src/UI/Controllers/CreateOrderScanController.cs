using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// The camera scan of an order's items: each barcode read (by the camera, a hardware scanner or a
/// simulated scan) is looked up and its product code added in the chosen mode, ship or return, as
/// the key-in entry adds a typed tag; key in goes to that entry. Done or back hands the items back.
/// </summary>
public class CreateOrderScanController : CreateOrderEntryController<ICreateOrderScanAdapter, CreateOrderScanController>
{
    private readonly IBarcodeScanner barcodeScanner = IoC.Resolve<IBarcodeScanner>();
    private readonly INavigationProvider navigationProvider = IoC.Resolve<INavigationProvider>();
    private ShipReturnMode entryMode = ShipReturnMode.Ship;

    public CreateOrderScanController(ICreateOrderScanAdapter adapter, List<OrderItem> existingItems, CreateOrderEntryOptions options)
        : base(adapter, existingItems, options)
    {
    }

    /// <summary>
    /// The controller gets its own copy of the items, so the caller's list changes only with the
    /// result.
    /// </summary>
    public static void Create(ICreateOrderScanAdapter adapter, List<OrderItem> existingItems, CreateOrderEntryOptions options)
    {
        _ = new CreateOrderScanController(adapter, new List<OrderItem>(existingItems ?? new List<OrderItem>()), options);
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
        await LookupAndAdd(CreateNewAsset(tag, null, entryMode), entryMode);
    }

    private async Task KeyIn()
    {
        await barcodeScanner.Stop();
        var items = await navigationProvider.ShowModalAsync<List<OrderItem>>(Adapter, MobileViews.CreateOrderManualAssetEntry, Options, EnteredItems, false);
        if (items != null)
        {
            EnteredItems.Clear();
            EnteredItems.AddRange(items);
        }

        await barcodeScanner.Start();
        UpdateScreen();
    }

    private async Task Done()
    {
        await barcodeScanner.Stop();
        Adapter.SuccessAndDismiss(EnteredItems);
    }

    protected override void UpdateScreen()
    {
        Adapter.ShowAssetDetails = EnteredItems.HasItems();
        Adapter.ShipCount = EnteredItems.ShipQuantity().Normalize();
        Adapter.ReturnCount = EnteredItems.ReturnQuantity().ToCultureString();
        SetLastAddedDetails();
    }
}
