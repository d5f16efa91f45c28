using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// What the device keeps between screens and sessions (FileCache and its caches of completed
/// deliveries, payments, truck inventory and actions; PersistentStack).
/// </summary>
[Collection(AppHostCollection.Name)]
public class CacheTests
{
    private const string Server = "https://127.0.0.1:9/api/";

    private readonly AppHost host;

    public CacheTests(AppHost host)
    {
        this.host = host;
        host.Reset(new DeviceConfig { HoursToStoreCompletedDeliveries = 48, HoursToStoreCompletedPayments = 24 });
    }

    [Fact]
    public void Recent_deliveries_are_those_of_the_location_and_server_within_the_retention_hours()
    {
        var cache = IoC.Resolve<CompletedDeliveriesCache>();
        CompletedDelivery Delivery(string control, int hoursAgo, int location, string server = Server) =>
            new() { ControlStr = control, Finished = DateTime.UtcNow.AddHours(-hoursAgo), InventoryLocationTId = location, BaseServerUrl = server };
        cache.Add(Delivery("old", 49, 3));
        cache.Add(Delivery("new", 47, 3));
        cache.Add(Delivery("elsewhere", 1, 4));
        cache.Add(Delivery("other server", 1, 3, "https://10.0.0.1/api/"));

        var recent = cache.GetByLocationIdAfterRemovingStale(3, Server);

        Assert.Equal("new", Assert.Single(recent).ControlStr);
        Assert.DoesNotContain(cache.Load(), d => d.ControlStr == "old");
    }

    [Fact]
    public void Handed_in_payments_leave_the_cache_and_stale_ones_expire()
    {
        var cache = IoC.Resolve<CompletedPaymentsCache>();
        cache.Add(new CompletedPayment { OrderNumber = "1", Finished = DateTime.UtcNow });
        cache.Add(new CompletedPayment { OrderNumber = "2", Finished = DateTime.UtcNow });
        cache.Add(new CompletedPayment { OrderNumber = "3", Finished = DateTime.UtcNow.AddHours(-25) });

        cache.RemovePayments(cache.Load().Where(p => p.OrderNumber == "1").ToList());
        cache.RemoveStalePayments();

        Assert.Equal("2", Assert.Single(cache.Load()).OrderNumber);
    }

    [Fact]
    public void A_truck_inventory_is_served_until_it_expires_and_only_for_its_truck_and_server()
    {
        var cache = IoC.Resolve<TruckInventoryCache>();
        var items = new List<TruckLoadInventoryLineItem> { new() { ProductCodeName = "OX", QuantityOnTruck = 3 } };
        cache.Add(new TruckInventoryCache.TruckInventoryCacheEntry(55, Server, DateTime.UtcNow.AddMinutes(5), items));
        cache.Add(new TruckInventoryCache.TruckInventoryCacheEntry(56, Server, DateTime.UtcNow.AddMinutes(-1), items));

        var entry = cache.GetByTruckIdAfterRemovingStale(55, Server);

        Assert.Equal("OX", Assert.Single(entry.Value).ProductCodeName);
        Assert.Null(cache.GetByTruckIdAfterRemovingStale(55, "https://10.0.0.1/api/"));
        Assert.Null(cache.GetByTruckIdAfterRemovingStale(56, Server));
        Assert.Single(cache.Load());
    }

    [Fact]
    public void An_unreadable_cached_file_is_set_aside_and_the_rest_still_load()
    {
        var cache = IoC.Resolve<ActionCache>();
        cache.Add(new ActionState { MobileAction = new MobileAction { TId = 40 }, UserId = 7, ServerConfig = new() { Hostname = "127.0.0.1:9" } });
        File.WriteAllText(Path.Combine(host.DataPath, "ActionCache", "broken.json"), "{ not json");
        host.SignIn();

        Assert.Single(cache.Load());
        Assert.Equal("{ not json", Assert.Single(cache.LoadInvalidItems()).Data);
        Assert.False(File.Exists(Path.Combine(host.DataPath, "ActionCache", "broken.json")));
        cache.DeleteAll();
        Assert.False(cache.HasActionsToPushForCurrentUser(host.Preferences));
        Assert.True(cache.HasActionsToPushForCurrentUser(host.Preferences, includeInvalidItems: true));
    }

    [Fact]
    public void Only_a_stored_item_can_be_updated()
    {
        Assert.ThrowsAny<Exception>(() => IoC.Resolve<ActionCache>().Update(new ActionState()));
    }

    [Fact]
    public void Photos_whose_files_are_missing_or_empty_are_dropped_from_queued_actions()
    {
        var photos = IoC.Resolve<IFileSystem>().PhotosPath;
        Directory.CreateDirectory(photos);
        File.WriteAllText(Path.Combine(photos, "ok.jpg"), "jpeg");
        File.WriteAllText(Path.Combine(photos, "empty.jpg"), "");
        var cache = IoC.Resolve<ActionCache>();
        var state = new ActionState { MobileAction = new MobileAction { TId = 40 } };
        state.ActionMediaFiles.AddRange(new[] { "ok.jpg", "empty.jpg", "gone.jpg" }.Select(f => new ActionMediaFile { FileName = f }));
        cache.Add(state);

        Assert.True(cache.CleanInvalidMediaFiles());

        Assert.Equal("ok.jpg", Assert.Single(Assert.Single(cache.Load()).ActionMediaFiles).FileName);
        Assert.False(cache.CleanInvalidMediaFiles());
    }

    [Fact]
    public void The_unfinished_action_stack_survives_a_restart_last_in_first_out()
    {
        new UnfinishedActionStack().Push(new UnfinishedAction { CurrentView = MobileViews.EnterAssets });
        new UnfinishedActionStack().Push(new UnfinishedAction { CurrentView = MobileViews.ScanAssets });

        var stack = new UnfinishedActionStack();

        Assert.Equal(MobileViews.ScanAssets, stack.Pop().CurrentView);
        Assert.Equal(MobileViews.EnterAssets, stack.Pop().CurrentView);
        Assert.True(stack.None());
    }

    [Fact]
    public void An_unreadable_unfinished_action_stack_starts_empty()
    {
        new UnfinishedActionStack().Push(new UnfinishedAction());
        File.WriteAllText(Path.Combine(host.DataPath, "UnfimishedActions", "unfinishedactionstack.json"), "[ broken");

        Assert.True(new UnfinishedActionStack().None());
    }
}
