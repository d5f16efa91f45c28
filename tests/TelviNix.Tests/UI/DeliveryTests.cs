using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.UI;

/// <summary>
/// The delivery list's rules (the job itself: Screens/DeliveryTests): a delivery synced at once, and a
/// cylinder scanned again in the same or the other mode; when the difference reasons are asked.
/// </summary>
[Collection(AppHostCollection.Name)]
public class DeliveryTests
{
    private readonly AppHost app;

    public DeliveryTests(AppHost app)
    {
        this.app = app;
        app.SignedIn();
        app.ProductCode(3, "OX20");
        app.Asset(11, "A1", 3);
        app.Asset(12, "B2", 3, holderId: 40);
    }

    private async Task<HostDouble<IDeliveryListAdapter>> OpenDeliveryList(DeliveryAction action)
    {
        var screen = HostDouble<IDeliveryListAdapter>.Create().With("Action", action);
        _ = new DeliveryListController(screen.Instance);
        await screen.Run("InitializeAsync");
        return screen;
    }

    [Theory]
    [InlineData(200, 0)]
    [InlineData(500, 1)]
    public async Task ADeliverySyncedAtOnceGoesToTheServerOrIsQueuedWhenTheServerFails(int status, int queued)
    {
        using var server = new LoopbackHttps(_ => (status, status == 200 ? "{}" : "{\"ResponseStatus\":{\"Message\":\"down\"}}"));
        app.Preferences.Hostname = server.Hostname;
        var action = app.Start<DeliveryAction>(3, ActionSubType.StandardDelivery, MobileViews.DeliveryScan);
        action.Holder = new Holder { TId = 40, MId = "C40", Name = "Acme" };
        action.PreferImmediateSync = true;
        var screen = await OpenDeliveryList(action);

        await screen.Run("HardwareScanReceived", "A1", TagType.Barcode);
        await screen.Run("Next");

        var request = Assert.Single(server.Requests);
        Assert.Equal("POST", request.Method);
        Assert.Equal("/api/deliveries", request.PathAndQuery);
        Assert.Contains("\"tag\":{\"value\":\"A1\",\"entryMethod\":\"Scanned\"}", request.Body);
        Assert.Contains("\"direction\":\"Delivered\"", request.Body);
        Assert.Equal(queued, app.QueuedRecords.Count);
    }

    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public async Task ACylinderScannedAgainIsRefusedInTheSameModeAndSwitchedInTheOther(bool switchToReturn, bool shipped)
    {
        var action = app.Start<DeliveryAction>(3, ActionSubType.StandardDelivery, MobileViews.DeliveryScan);
        var screen = await OpenDeliveryList(action);
        await screen.Run("HardwareScanReceived", "A1", TagType.Barcode);
        if (switchToReturn)
        {
            await screen.Run("Return");
        }

        await screen.Run("HardwareScanReceived", "A1", TagType.Barcode);

        var asset = Assert.Single(action.Assets);
        Assert.Equal(shipped, asset.IsShip);
        var expected = switchToReturn
            ? LocalizableStrings.SwitchedModeWarningMessage.FormatUsing(asset.DisplayName, LocalizableStrings.ModeReturn)
            : LocalizableStrings.AssetAlreadyAdded.FormatUsing(asset.DisplayName);
        Assert.Equal(expected, Assert.Single(screen.Messages));
    }

    /// <summary>
    /// A paperless delivery whose cylinder is on the order's line (as its classification puts it) is asked for
    /// difference reasons only where they are enabled and the line's quantity differs from the ordered one.
    /// </summary>
    [Theory]
    [InlineData(true, 1, false)]
    [InlineData(true, 2, true)]
    [InlineData(false, 2, false)]
    public void TheDifferenceReasonsAreAskedOnlyWhereEnabledAndALineDiffersFromTheOrder(bool enabled, int ordered, bool asked)
    {
        app.Configure(new DeviceConfig { EnableDifferenceReasonCodes = enabled });
        app.Live(c => c.Insert(new OrderItemTable { Id = 1, OrderId = 500, ProductCodeId = 3, AccountingLineNumber = 1, OrderQuantity = ordered }));
        var action = app.Start<DeliveryAction>(6, ActionSubType.PodDelivery, MobileViews.DeliveryList, MobileViews.DeliveryItemsNotMatching);
        action.Order = new Order { Id = 500, OrderNumber = "ORD500" };
        action.AddAsset(new AssetEntry { ProductCode = new ProductCode { Id = 3, Name = "OX20" }, IsShip = true, LineNumber = 1 });

        Assert.Equal(asked, action.CanNavigateTo(action.WorkflowSteps[1]));
    }
}
