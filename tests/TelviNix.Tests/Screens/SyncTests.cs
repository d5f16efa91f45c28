using Android.App;
using Android.Content;
using TelviNix.Mobile;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.UI;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Droid.Receivers;
using TelviNix.Mobile.UI.Droid.Services;
using TelviNix.RestApi.Interface.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs of the records kept on the device: the unsynced records sent from the drawer (ActionSync), or
/// to support, or in the background (once the network is back, or when the background save alarm
/// goes off), and an action left unfinished when the app stopped, resumed when it starts again.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class SyncTests(AndroidApp app) : IDisposable
{
    private readonly AppServer server = new();

    private static IPreferencesManager Preferences => IoC.Resolve<IPreferencesManager>();

    public void Dispose()
    {
        app.Restart();
        Preferences.AuthenticationSession = null;
        IoC.Resolve<CrashRecoveryCache>().DeleteAll();
        IoC.Resolve<IScheduler>().CancelAll();
        BackgroundSaveService.CancelAlarm(Application.Context);
        server.Dispose();
    }

    /// <summary>
    /// Signs in and leaves a finished delivery on the device, as a delivery made offline does, then
    /// starts the app again on it.
    /// </summary>
    private void SignInWithAnUnsyncedDelivery()
    {
        app.SignIn(server);
        var delivery = (DeliveryAction)ActionFactory.Create(IoC.Resolve<LookupRepository>().GetMobileActionById(6), new NoOpGeolocationService());
        delivery.Holder = new Holder { TId = 40, MId = "C40", Name = "Acme Welding" };
        delivery.AddAsset(new AssetEntry { AssetId = 11, Tag = new Tag { Value = "A1", EntryMethod = EntryMethod.Scanned }, IsShip = true });
        delivery.Store(Preferences.AuthenticationSession, Preferences.ServerConfig).Wait();
        app.Restart();
        server.Trust();
        app.StartLauncher();
    }

    [Fact]
    public void TheUnsyncedRecordsGoToTheServer()
    {
        SignInWithAnUnsyncedDelivery();
        Assert.Contains("[drawer_unsynced_count] Drawer unsynced records: 1", app.Screen);

        Assert.True(app.Menu("Unsynced records"));
        Assert.Contains("1. Deliver |", app.Screen);
        Assert.True(app.Tap("unsynced_sync_button"));

        Assert.Contains("[unsynced_list] (no rows)", app.Screen);
        Assert.Equal(40, Assert.Single(server.Api.Received<Delivery>()).Customer.TId);
    }

    [Fact]
    public void TheUnsyncedRecordsCanGoToSupport()
    {
        SignInWithAnUnsyncedDelivery();
        app.Menu("Unsynced records");

        Assert.True(app.LongPress());
        Assert.True(app.Dialog(LocalizableStrings.SendToSupport));

        Assert.Contains($"toast: {LocalizableStrings.ActionsSentToSupport}", app.Screen);
        Assert.Contains("\"Acme Welding\"", Assert.Single(server.Api.Received<CaptureDeviceDataDump>()).Payload);
    }

    [Fact]
    public void RecordsLeftOfflineGoToTheServerInTheBackgroundOnceTheNetworkIsBack()
    {
        SignInWithAnUnsyncedDelivery();

        app.Network(false);
        app.Network(true);
        app.Sleep(TimeSpan.FromMinutes(16));

        Assert.Single(server.Api.Received<Delivery>());
        Assert.Contains($"notification: {LocalizableStrings.RecordsPushedNotificationSummary}:", app.Screen);
    }

    [Fact]
    public void TheBackgroundSaveAlarmSendsTheRecordsWhenItGoesOff()
    {
        SignInWithAnUnsyncedDelivery();

        app.Run(() => ActivityThread.SendBroadcast(new Intent(Application.Context, typeof(AlarmReceiver)).SetAction("schedule")));
        app.Sleep(TimeSpan.FromMinutes(16));

        Assert.Single(server.Api.Received<Delivery>());
    }

    [Fact]
    public void AnActionLeftUnfinishedResumesWhenTheAppStartsAgain()
    {
        app.SignIn(server);
        app.Tap("home_action_page_actions", 3);
        var screen = app.Screen;

        app.Restart();
        server.Trust();
        app.StartLauncher();

        var resumed = app.Screen;
        Assert.Contains($"toast: {LocalizableStrings.CrashRecoveredMessage}", resumed);
        Assert.DoesNotContain("== HomeActivity", resumed);
        Assert.StartsWith("== Delivery", screen);
    }
}
