using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Server;

/// <summary>
/// Job: a seeded user signs in through the login and password screens against the server (stubs/Server), and the
/// first sync installs the server's databases, whose actions the home screen lists.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class SignInTests(AndroidApp app, AppServer server) : IDisposable
{
    public void Dispose() => IoC.Resolve<IPreferencesManager>().AuthenticationSession = null;

    [Fact]
    public void ASeededUserReachesHomeWithTheSeededActions()
    {
        app.SignIn(server);

        var screen = app.Screen;
        Assert.StartsWith("== HomeActivity", screen);
        Assert.Contains("Deliver", screen);

        // The splash and login screens closed as they handed on: back from home leaves the app.
        app.Back();
        Assert.StartsWith("== (no screen)", app.Screen);
    }

    [Fact]
    public void AWrongPasswordShowsTheAppsLoginError()
    {
        app.SignIn(server, password: "wrong");

        var screen = app.Screen;
        Assert.StartsWith("== LoginActivity", screen);
        Assert.Contains($"dialog: {LocalizableStrings.LoginErrorTitle} [{LocalizableStrings.Ok}]\n  {LocalizableStrings.LoginErrorMessage_CanShowHyperlinks}", screen);
    }
}
