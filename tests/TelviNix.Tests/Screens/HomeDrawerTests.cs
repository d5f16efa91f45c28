using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs of the home screen's drawer, signed in against the server: choosing the truck and the working
/// location, syncing, and logging out.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class HomeDrawerTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    private static IPreferencesManager Preferences => IoC.Resolve<IPreferencesManager>();

    public void Dispose()
    {
        Preferences.AuthenticationSession = null;
        server.Dispose();
    }

    [Fact]
    public void TheTruckChosenInTheDrawerBecomesTheInventoryLocation()
    {
        app.SignIn(server);

        Assert.True(app.Tap("drawer_inventory_location"));
        Assert.True(app.Tap("searchable_list_items", 1));
        Assert.True(app.Menu("Done"));

        Assert.Contains("[drawer_inventory_location] Drawer truck: Truck 1", app.Screen);
        Assert.Equal(2, Preferences.AuthenticationSession.InventoryLocation.TId);
    }

    [Fact]
    public void AnotherWorkingLocationBringsItsDatabases()
    {
        app.SignIn(server);

        app.Tap("drawer_working_location");
        Assert.Contains("3. North Branch", app.Screen);
        app.Tap("searchable_list_items", 3);
        app.Menu("Done");

        var screen = app.Screen;
        Assert.Contains("[drawer_working_location] Drawer location: North Branch", screen);
        Assert.Contains("toast: Update database success", screen);
        Assert.Equal(3, Preferences.AuthenticationSession.DefaultLocationTId);
    }

    [Fact]
    public void SyncFromTheDrawerUpdatesTheDatabases()
    {
        app.SignIn(server);
        Preferences.SetLastLiveDbSyncAsync(DateTime.UtcNow.AddDays(-2)).Wait();
        Preferences.SetLastReferenceDbSyncAsync(DateTime.UtcNow.AddDays(-2)).Wait();

        Assert.True(app.Menu("Sync"));

        var screen = app.Screen;
        Assert.Contains("toast: Update database success", screen);
        Assert.Contains("[drawer_last_synced] Drawer last synced: Relative time just now", screen);
    }

    [Fact]
    public void LoggingOutFromTheDrawerEndsTheSession()
    {
        app.SignIn(server);

        app.Menu("Log out");
        Assert.True(app.Dialog("Logout"));

        Assert.StartsWith("== LoginActivity", app.Screen);
        Assert.Null(Preferences.AuthenticationSession);

        // No screen of the session stays under login: back leaves the app.
        app.Back();
        Assert.StartsWith("== (no screen)", app.Screen);
    }
}
