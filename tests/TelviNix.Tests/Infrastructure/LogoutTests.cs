using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// Logging out (SessionManager.Logout): what the device forgets, what it keeps for later and what it
/// tells the user.
/// </summary>
[Collection(AppHostCollection.Name)]
public class LogoutTests
{
    private readonly AppHost host;
    private readonly HostDouble<ILocalNotificationProvider> notifications = HostDouble<ILocalNotificationProvider>.Create();
    private readonly HostDouble<IPushNotificationRegistrationService> push = HostDouble<IPushNotificationRegistrationService>.Create();

    public LogoutTests(AppHost host)
    {
        this.host = host;
        host.Reset();
        IoC.Register(notifications.Instance);
        IoC.Register(push.Instance);
        IoC.Register(HostDouble<IScheduler>.Create().Instance);
    }

    [Fact]
    public async Task Logging_out_forgets_the_user_and_their_data_but_keeps_the_logout_token_to_send_later()
    {
        var session = host.SignIn();
        session.LogoutToken = "logout-1";
        host.Preferences.AuthenticationSession = session;
        await host.Preferences.SetAzureNotificationHubListenConnectionStringAsync("Endpoint=a");
        new UnfinishedActionStack().Push(new UnfinishedAction());
        IoC.Resolve<CrashRecoveryCache>().Add(new UnfinishedAction());
        Assert.True(IoC.Resolve<IDatabaseManager>().DatabasesInstalled);

        await IoC.Resolve<SessionManager>().Logout();

        Assert.Null(host.Preferences.AuthenticationSession);
        Assert.Equal("logout-1", host.Preferences.CurrentLogoutToken);
        Assert.Null(host.Preferences.AzureNotificationHubListenConnectionString);
        Assert.True(push.Called(nameof(IPushNotificationRegistrationService.DeleteRegistration)));
        Assert.False(IoC.Resolve<IDatabaseManager>().DatabasesInstalled);
        Assert.True(new UnfinishedActionStack().None());
        Assert.Empty(IoC.Resolve<CrashRecoveryCache>().Load());
        Assert.False(notifications.Called(nameof(ILocalNotificationProvider.NotifyPersistent)));
    }

    [Fact]
    public async Task Records_not_yet_sent_are_announced_in_a_lasting_notification()
    {
        var session = host.SignIn();
        IoC.Resolve<ActionCache>().Add(new ActionState { MobileAction = new MobileAction { TId = 40 }, UserId = session.UserId, ServerConfig = host.Preferences.ServerConfig });

        await IoC.Resolve<SessionManager>().Logout();

        var notified = notifications.CallsTo(nameof(ILocalNotificationProvider.NotifyPersistent))[0];
        Assert.Equal((PersistNotificationChannels.UnpushedRecords, 1), ((PersistNotificationChannels)notified[2], (int)notified[3]));
        Assert.Single(IoC.Resolve<ActionCache>().Load());
    }
}
