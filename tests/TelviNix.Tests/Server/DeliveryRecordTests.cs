using TelviNix.Mobile;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Server;

/// <summary>
/// Job: a delivery saved on the device reaches the server with the sync, and the server's asset lookup then finds
/// the cylinder at the customer who took it.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class DeliveryRecordTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        IoC.Resolve<IPreferencesManager>().AuthenticationSession = null;
        server.Dispose();
    }

    [Fact]
    public async Task ADeliveredCylinderIsThenHeldByTheCustomer()
    {
        app.SignIn(server);
        var preferences = IoC.Resolve<IPreferencesManager>();
        var action = (DeliveryAction)ActionFactory.Create(IoC.Resolve<LookupRepository>().GetMobileActionById(6), new NoOpGeolocationService());
        action.Holder = new Holder { TId = 40, MId = "C40", Name = "Acme Welding" };
        action.AddAsset(new AssetEntry { AssetId = 11, Tag = new Tag { Value = "A1", EntryMethod = EntryMethod.Scanned }, IsShip = true });

        await action.Store(preferences.AuthenticationSession, preferences.ServerConfig);
        var sync = await new ActionManager().SaveToServerAsync(null);
        var found = await IoC.Resolve<IAssetsSearchService>().SearchByTag("A1");

        Assert.Equal(1, sync.ItemsSynced);
        Assert.Equal(40, Assert.Single(server.Api.Received<Delivery>()).Customer.TId);
        var asset = Assert.Single(found.Data);
        Assert.Equal((40, 0), (asset.HolderId, asset.LocationId));
    }
}
