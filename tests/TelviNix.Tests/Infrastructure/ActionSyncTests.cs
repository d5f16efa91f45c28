using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// Keeping finished actions on the device and sending them to the server (PersistedAction.Store,
/// ActionManager, ActionCache, DeferredActionCache, CrashRecoveryCache, ActionRepository).
/// </summary>
[Collection(AppHostCollection.Name)]
public sealed class ActionSyncTests : IDisposable
{
    private const string Workflows = """
        [ { "ActionId": 40, "ActionType": "TelviNix.Mobile.UI.Actions.SimpleAction, 004_TelviNixMobile", "SubType": "NotApplicable", "Steps": [ "EnterAssets" ] },
          { "ActionId": 6, "ActionType": "TelviNix.Mobile.UI.Actions.DeliveryAction, 004_TelviNixMobile", "SubType": "StandardDelivery", "Steps": [ "DeliveryList" ] } ]
        """;

    private const string ExpiredToken = """{ "responseStatus": { "errorCode": "ExpiredToken", "message": "Token expired" } }""";

    private readonly AppHost host;
    private readonly AuthenticationSession session;
    private readonly LoopbackHttps server;
    private Func<LoopbackHttps.Request, (int, string)> answer = _ => (200, "{}");

    public ActionSyncTests(AppHost host)
    {
        this.host = host;
        host.Reset();
        session = host.SignIn();
        server = new LoopbackHttps(r => answer(r));
        host.Preferences.Hostname = server.Hostname;
        IoC.Register<IWorkflowRepository>(new BundledWorkflowRepository(IoC.Resolve<IDeviceConfigManager>(), Workflows));
    }

    public void Dispose() => server.Dispose();

    private static ActionCache Queue => IoC.Resolve<ActionCache>();

    private async Task<PersistedAction> Finish(bool immediateSync = false)
    {
        var action = (PersistedAction)ActionFactory.Create(new MobileAction { TId = 40, Name = "Inspect" }, new NoOpGeolocationService());
        action.PreferImmediateSync = immediateSync;
        await action.Store(session, host.Preferences.ServerConfig);
        return action;
    }

    [Fact]
    public async Task A_server_error_keeps_the_action_queued_with_its_error_and_the_next_one_is_still_sent()
    {
        await Finish();
        await Finish();
        answer = r => server.Requests.Count == 1 ? (500, """{ "responseStatus": { "errorCode": "Boom", "message": "Server down" } }""") : (200, "{}");

        var result = await new ActionManager().SaveToServerAsync(null);

        Assert.False(result.Success);
        Assert.Equal(SyncErrorType.Other, result.ErrorType);
        Assert.Equal(1, result.ItemsSynced);
        var left = Assert.Single(Queue.Load());
        Assert.Equal(1, left.WebServiceSaveErrorCount);
        Assert.Contains("Server down", Assert.Single(left.WebServiceSaveErrors));
    }

    [Fact]
    public async Task An_expired_sign_in_stops_the_push_and_logs_the_user_out()
    {
        await Finish();
        await Finish();
        answer = _ => (401, ExpiredToken);

        var result = await new ActionManager().SaveToServerAsync(null);

        Assert.Equal(SyncErrorType.Unauthorized, result.ErrorType);
        Assert.Single(server.Requests);
        Assert.Equal(2, Queue.Load().Count());
        Assert.True(host.Navigation.Called(nameof(INavigationProvider.Logout)));
    }

    [Fact]
    public async Task An_action_that_can_no_longer_be_built_counts_as_an_unexpected_failure()
    {
        Queue.Add(new ActionState { MobileAction = new MobileAction { TId = 99 }, UserId = session.UserId, ServerConfig = host.Preferences.ServerConfig });

        var result = await new ActionManager().SaveToServerAsync(null);

        Assert.Equal((false, SyncErrorType.Other, 0), (result.Success, result.ErrorType, result.ItemsSynced));
        Assert.Equal(1, Assert.Single(Queue.Load()).UnexpectedSaveFailureCount);
        Assert.Empty(server.Requests);
    }

    [Fact]
    public async Task Only_the_signed_in_users_actions_on_the_current_server_are_sent()
    {
        await Finish();
        Queue.Add(new ActionState { MobileAction = new MobileAction { TId = 40 }, UserId = 8, ServerConfig = host.Preferences.ServerConfig });
        Queue.Add(new ActionState { MobileAction = new MobileAction { TId = 40 }, UserId = session.UserId, ServerConfig = new() { Hostname = "127.0.0.1:1" } });

        var result = await new ActionManager().SaveToServerAsync(null);

        Assert.Equal(1, result.ItemsSynced);
        Assert.Equal(2, ActionManager.UnpushedActionCountForAllUsers);
    }

    [Fact]
    public async Task An_action_failing_too_often_is_sent_to_support_and_leaves_the_queue()
    {
        Queue.Add(new ActionState { MobileAction = new MobileAction { TId = 40 }, UserId = session.UserId, ServerConfig = host.Preferences.ServerConfig, UnexpectedSaveFailureCount = 5 });
        Queue.Add(new ActionState { MobileAction = new MobileAction { TId = 40 }, UserId = session.UserId, ServerConfig = host.Preferences.ServerConfig, UnexpectedSaveFailureCount = 4 });

        var result = await new ActionManager().SendFailedRecordsToSupportAsync(null);

        Assert.Equal((true, 1), (result.Success, result.ItemsSynced));
        Assert.Single(server.Requests);
        Assert.Equal(4, Assert.Single(Queue.Load()).UnexpectedSaveFailureCount);
    }

    [Fact]
    public async Task An_immediate_sync_that_fails_queues_the_action_instead()
    {
        answer = _ => (500, "{}");

        var action = await Finish(immediateSync: true);

        Assert.True(action.IsSaved);
        Assert.Single(server.Requests);
        Assert.Single(Queue.Load());
        Assert.True(AppData.PopLastActionResult().FailedThenQueued);
    }

    [Fact]
    public async Task Storing_an_action_ends_its_crash_recovery_copy()
    {
        var manager = new ActionManager();
        var action = (PersistedAction)ActionFactory.Create(new MobileAction { TId = 40, Name = "Inspect" }, new NoOpGeolocationService());
        manager.SaveActionForCrashRecovery(action);
        manager.SaveActionForCrashRecovery(action, new[] { new AssetEntry() });
        var saved = Assert.Single(IoC.Resolve<CrashRecoveryCache>().Load());
        Assert.Single(saved.UnsavedAssets);

        await action.Store(session, host.Preferences.ServerConfig);

        Assert.Empty(IoC.Resolve<CrashRecoveryCache>().Load());
    }

    [Theory]
    [InlineData(5, new[] { "/api/deliveries" }, 1)]
    [InlineData(0, new string[0], 2)]
    public async Task A_delivery_to_be_signed_later_is_pushed_unsigned_once_it_waited_the_device_configs_minutes(int minutes, string[] sent, int stillDeferred)
    {
        host.Configure(new DeviceConfig { MinutesToWaitBeforeSyncingDeferredRecords = minutes });
        var deferred = IoC.Resolve<DeferredActionCache>();
        foreach (var finished in new[] { DateTime.UtcNow.AddMinutes(-6), DateTime.UtcNow })
        {
            deferred.Add(new ActionState
            {
                MobileAction = new MobileAction { TId = 6 }, SubType = ActionSubType.StandardDelivery, UserId = session.UserId, ServerConfig = host.Preferences.ServerConfig, Finished = finished,
                DataObjects = new() { ["BaseDeliveryAction_SignLater"] = true }
            });
        }

        await new BackgroundSaveController().PushToServer(false);

        Assert.Equal(sent, server.Requests.Select(r => r.PathAndQuery));
        Assert.Equal(stillDeferred, deferred.Load().Count());
        Assert.Empty(Queue.Load());
    }

    [Theory]
    [InlineData("T-1", new[] { 40 }, true)]
    [InlineData("T-1", new[] { 41 }, false)]
    [InlineData("t-1", new[] { 40 }, false)]
    public void An_asset_counts_as_on_record_when_a_queued_or_deferred_action_of_those_actions_holds_it(string tag, int[] actionIds, bool expected)
    {
        IoC.Resolve<DeferredActionCache>().Add(new ActionState
        {
            MobileAction = new MobileAction { TId = 40 }, Assets = { new AssetEntry { Tag = new Tag { Value = "T-1" } } }
        });

        Assert.Equal(expected, IoC.Resolve<IActionRepository>().IsAssetOnRecordMatching(tag, actionIds));
    }
}
