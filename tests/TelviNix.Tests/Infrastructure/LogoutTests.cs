using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Tests.Infrastructure.Host;
using Xunit;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// Logging out (SessionManager.Logout): what the device forgets, what it keeps for later and what it
/// tells the user.
/// </summary>
[Collection(InfraHostCollection.Name)]
public class LogoutTests
{
    private readonly InfraHost host;
    private readonly HostRecorder<ILocalNotificationProvider> notifications = HostRecorder<ILocalNotificationProvider>.Create();
    private readonly HostRecorder<IPushNotificationRegistrationService> push = HostRecorder<IPushNotificationRegistrationService>.Create();

    public LogoutTests(InfraHost host)
    {
        this.host = host;
        host.Reset();
        IoC.Register(notifications.Instance);
        IoC.Register(push.Instance);
        IoC.Register(HostRecorder<IScheduler>.Create().Instance);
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
        Assert.Contains(nameof(IPushNotificationRegistrationService.DeleteRegistration), push.Calls);
        Assert.False(IoC.Resolve<IDatabaseManager>().DatabasesInstalled);
        Assert.True(new UnfinishedActionStack().None());
        Assert.Empty(IoC.Resolve<CrashRecoveryCache>().Load());
        Assert.DoesNotContain(nameof(ILocalNotificationProvider.NotifyPersistent), notifications.Calls);
    }

    [Fact]
    public async Task Records_not_yet_sent_are_announced_in_a_lasting_notification()
    {
        var session = host.SignIn();
        IoC.Resolve<ActionCache>().Add(new ActionState { MobileAction = new MobileAction { TId = 40 }, UserId = session.UserId, ServerConfig = host.Preferences.ServerConfig });

        await IoC.Resolve<SessionManager>().Logout();

        var index = notifications.Calls.IndexOf(nameof(ILocalNotificationProvider.NotifyPersistent));
        Assert.Equal((PersistNotificationChannels.UnpushedRecords, 1), ((PersistNotificationChannels)notifications.Arguments[index][2], (int)notifications.Arguments[index][3]));
        Assert.Single(IoC.Resolve<ActionCache>().Load());
    }
}
