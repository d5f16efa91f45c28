using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.UI;

/// <summary>
/// A maintenance work order's service line (as the server reports it) takes a cylinder of another
/// product than the order's only when the technician confirms it (the screens' job test cancels one).
/// </summary>
[Collection(AppHostCollection.Name)]
public class MaintenanceWorkOrderTests : IDisposable
{
    private readonly AppHost app;
    private readonly LoopbackHttps server;
    private readonly List<OrderLineItem> selectedLines = new();
    private readonly HostDouble<IMaintenanceWorkOrderAssetGridComponentAdapter> grid;

    public MaintenanceWorkOrderTests(AppHost app)
    {
        this.app = app;
        app.SignedIn();
        app.ProductCode(3, "OX20");
        app.ProductCode(4, "N2");
        app.Live(c => c.Insert(new ServiceProductCodeTable { Id = 8, Name = "HYDRO", Description = "Hydro test" }));
        server = new LoopbackHttps(r => (200, r.PathAndQuery.Contains("/assets/tags/")
            ? """{"totalRows":1,"rows":[{"tId":11,"tag":"A1","productCode":{"tId":3,"mId":"OX20"}}]}"""
            : """{"serviceItems":[{"lineNumber":1,"productCode":{"tId":8,"mId":"HYDRO"},"fulfilledQuantity":0}]}"""));
        app.Preferences.Hostname = server.Hostname;
        grid = HostDouble<IMaintenanceWorkOrderAssetGridComponentAdapter>.Create().With("SelectedOrderLineItems", selectedLines);
    }

    public void Dispose() => server.Dispose();

    private async Task<(MaintenanceWorkOrderAction, HostDouble<IMaintenanceWorkOrderEnterAssetsAdapter>)> OpenWorkOrder(int? orderProductCodeId = null)
    {
        var action = app.Start<MaintenanceWorkOrderAction>((int)ActionType.MaintenanceWorkOrder, ActionSubType.NotApplicable, MobileViews.EnterAssets);
        action.Order = new MaintenanceOrder { OrderNumber = "W1", ProductCodeId = orderProductCodeId };
        var screen = HostDouble<IMaintenanceWorkOrderEnterAssetsAdapter>.Create().With("Action", action).With("AssetGridComponent", grid.Instance);
        _ = new MaintenanceWorkOrderEnterAssetsController(screen.Instance);
        await screen.Run("InitializeAsync");
        // The technician taps the service line.
        selectedLines.Add(grid.Get<IEnumerable<OrderLineItem>>("LineItems").Single(l => l.IsServiceItemLineItem));
        return (action, screen);
    }

    [Fact]
    public async Task ClosingTheScanScreenWithoutAScanLeavesTheWorkOrderAsItWas()
    {
        var (action, screen) = await OpenWorkOrder();

        await screen.Run("Scan");

        Assert.Empty(action.Assets);
    }

    [Theory]
    [InlineData(true, 1)]
    public async Task ACylinderOfAnotherProductThanTheOrdersIsTakenOnlyWhenConfirmed(bool confirm, int taken)
    {
        var (action, screen) = await OpenWorkOrder(orderProductCodeId: 4);
        screen.Confirm = confirm;

        await screen.Run("HardwareScanReceived", "A1", TagType.Barcode);

        Assert.Equal(taken, action.Assets.Count());
        Assert.Equal(confirm ? [] : [LocalizableStrings.AssetNotAdded], screen.Messages);
    }

    /// <summary>The entry screen opened again on an order typed before, whose number came from the device's stock.</summary>
    [Fact]
    public async Task AnOrderEnteredByHandWithANumberFromTheDevicesStockIsDoneAgainWhenReopened()
    {
        app.Configure(new DeviceConfig { EnableInvoiceRepository = true, UseInvoiceRepositoryForMaintenanceWorkOrders = true });
        app.Live(c => c.Insert(new ReservedInvoiceTable { Id = 1, InvoiceStr = "WO1" }));
        var entered = new MaintenanceWorkOrderInfo { Holder = new Holder { TId = 41, MId = "C41" }, Order = new MaintenanceOrder { OrderNumber = "WO1" } };
        var screen = HostDouble<IMaintenanceEnterOrderInfoAdapter>.Create();
        MaintenanceEnterOrderInfoController.Create(screen.Instance, entered);
        await screen.Run("InitializeAsync");

        Assert.True(screen.Get<bool>("EnableDone"));
        await screen.Run("Done");

        var info = (MaintenanceWorkOrderInfo)screen.CallsTo("SuccessAndDismiss").Single()[0];
        Assert.Equal(("WO1", 41), (info.Order.OrderNumber, info.Order.HolderId));
    }
}
