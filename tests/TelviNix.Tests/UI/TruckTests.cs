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
/// Job: the driver unloads the truck against what the server expects back from the trip (the
/// screens' job tests are in Screens/TruckTests).
/// </summary>
[Collection(AppHostCollection.Name)]
public class TruckTests
{
    private readonly AppHost app;

    public TruckTests(AppHost app)
    {
        this.app = app;
        app.SignedIn();
        app.ProductCode(3, "OX20");
        app.Asset(11, "A1", 3);
    }

    [Fact]
    public async Task UnloadedCylindersAreCountedAgainstTheTripsExpectedReturns()
    {
        using var server = new LoopbackHttps(_ => (200, """{"expectedAssets":[{"productCodeTId":3,"quantity":5}]}"""));
        app.Preferences.Hostname = server.Hostname;
        var (action, screen) = await OpenUnload();

        await screen.Run("HardwareScanReceived", "A1", TagType.Barcode);
        var grid = screen.Component<ILoadItemsGridComponentAdapter>("LoadItemsGridComponent");
        var line = Assert.Single(grid.Get<IEnumerable<LoadLineItem>>("LineItems"));
        await screen.Run("Next");

        Assert.Equal("/api/trucks/9/trips/T100/expectedunload", server.Requests[0].PathAndQuery);
        Assert.Equal((5m, 1m), (line.OrderedQuantity, line.ActualQuantity));
        var unload = AppHost.Restore<UnloadTruckAction>(Assert.Single(app.QueuedRecords));
        Assert.Equal(11, Assert.Single(unload.Assets).AssetId);
        Assert.Equal("T100", unload.TripNumber);
    }

    [Fact]
    public async Task NoCylinderIsUnloadedUntilTheExpectedReturnsAreLoaded()
    {
        using var server = new LoopbackHttps(_ => (500, "{}"));
        app.Preferences.Hostname = server.Hostname;
        var (action, screen) = await OpenUnload();

        await screen.Run("HardwareScanReceived", "A1", TagType.Barcode);

        Assert.Empty(action.Assets);
        Assert.Equal([LocalizableStrings.RetrieveExpectedInventoryFailure, LocalizableStrings.UnableToAddAssetsDataNotLoaded], screen.Messages);
        Assert.False(screen.Get<bool>("CanContinue"));
    }

    private async Task<(UnloadTruckAction, HostDouble<IUnloadTruckEnterAssetsAdapter>)> OpenUnload()
    {
        var action = app.Start<UnloadTruckAction>(56, ActionSubType.UnloadTruckOnlineWithTripNumber, MobileViews.EnterAssets);
        action.Truck = new Truck { TId = 9, Name = "T9" };
        action.Trip = new Trip { TripNumber = "T100", TruckId = 9 };
        var screen = HostDouble<IUnloadTruckEnterAssetsAdapter>.Create().With("Action", action);
        _ = new UnloadTruckEnterAssetsController(screen.Instance);
        await screen.Run("InitializeAsync");
        return (action, screen);
    }
}
