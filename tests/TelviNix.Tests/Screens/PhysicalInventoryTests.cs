using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Job: a complete physical inventory of the user's branch: the audit type and use state chosen, the server's
/// expected assets counted as they are scanned, and the audit record synced to the server.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class PhysicalInventoryTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    public void Dispose()
    {
        app.SignOutAsDriver();
        server.Dispose();
    }

    [Fact]
    public void TheCylindersFoundInACompleteAuditOfTheBranchReachTheServer()
    {
        app.SignInAsDriver(server);

        app.OpenAction("Physical Inventory");
        app.Tap("physical_inventory_audit_type");
        app.Tap("searchable_list_items", 1);
        var typeOnly = app.Screen;
        app.Tap("physical_inventory_use_state");
        app.Tap("searchable_list_items", 2);
        app.Tap("bottom_action_bar_right");
        var expected = app.Screen;
        app.Scan("A1");
        app.Scan("C3");
        var counted = app.Screen;
        app.Tap("bottom_action_bar_right");
        app.Tap("home_sync_button");

        Assert.Contains("[bottom_action_bar_right] Next (disabled)", typeOnly);
        Assert.Contains("3. OX20 | Oxygen 20 l | 0", expected);
        Assert.Contains("1. AR50 | Argon 50 l | 1", counted);
        Assert.Contains("3. OX20 | Oxygen 20 l | 1", counted);
        var audit = Assert.Single(server.Api.Received<CreatePhysicalInventoryAuditRecord>());
        Assert.Equal((1, 2), (audit.LocationTId, audit.UseStateTId));
        Assert.Equal(["A1", "C3"], audit.Assets.Tagged.Select(a => a.Tag.Value));
    }
}
