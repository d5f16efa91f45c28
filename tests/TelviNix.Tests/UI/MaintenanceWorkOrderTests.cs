using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.UI;

/// <summary>
/// Job: the technician works a maintenance work order: picks a service line of the order (as the
/// server reports it), scans the cylinders serviced for it, and saves the record.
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
    public async Task CylindersScannedForAServiceLineAreSavedWithTheWorkOrder()
    {
        var (_, screen) = await OpenWorkOrder();

        await screen.Run("HardwareScanReceived", "A1", TagType.Barcode);
        await screen.Run("Next");

        Assert.Equal("/api/maintenanceorders/W1/status", server.Requests[0].PathAndQuery.Split('?')[0]);
        var record = AppHost.Restore<MaintenanceWorkOrderAction>(Assert.Single(app.QueuedRecords));
        var service = Assert.Single(record.MaintenanceServiceItems);
        Assert.Equal(8, service.ServiceProductCode.Id);
        Assert.Equal(11, Assert.Single(service.Assets).AssetId);
        Assert.Equal("W1", record.Order.OrderNumber);
    }

    [Theory]
    [InlineData(true, 1)]
    [InlineData(false, 0)]
    public async Task ACylinderOfAnotherProductThanTheOrdersIsTakenOnlyWhenConfirmed(bool confirm, int taken)
    {
        var (action, screen) = await OpenWorkOrder(orderProductCodeId: 4);
        screen.Confirm = confirm;

        await screen.Run("HardwareScanReceived", "A1", TagType.Barcode);

        Assert.Equal(taken, action.Assets.Count());
        Assert.Equal(confirm ? [] : [LocalizableStrings.AssetNotAdded], screen.Messages);
    }
}
