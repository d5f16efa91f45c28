using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.App;

[Collection(AndroidAppCollection.Name)]
public class LoginTests : IDisposable
{
    private readonly AndroidApp app;

    public LoginTests(AndroidApp app)
    {
        this.app = app;
    }

    private static IPreferencesManager Preferences => IoC.Resolve<IPreferencesManager>();

    /// <summary>
    /// The server of a user who signs in with a password (no single sign-on).
    /// </summary>
    private static LoopbackHttps.Response PasswordUserServer(LoopbackHttps.Request request) => $"{request.Method} {request.PathAndQuery}" switch
    {
        "GET /api/tokens/singlesignon/jo" => (200, """{"SingleSignOnEnabled":false}"""),
        "POST /api/tokens/basic" => (200, """{"Token":"t1","LogoutToken":"l1","SessionId":"s1","Expires":"2099-01-01T00:00:00Z"}"""),
        "GET /api/users/current" => (200, """{"TId":7,"FirstName":"Jo","Type":"User","DefaultLocation":{"TId":3}}"""),
        _ => (404, "{}")
    };

    public void Dispose()
    {
        Preferences.AuthenticationSession = null;
    }

    [Fact]
    public void StartOpensLoginWhichRefusesAnEmptyUsername()
    {
        app.StartLauncher();

        Assert.StartsWith("== LoginActivity", app.Screen);
        Assert.False(app.Tap("login_button"));

        Assert.True(app.Type("username_field", "jo"));
        Assert.Contains("[login_button] Log in" + Environment.NewLine, app.Screen);

        app.Type("username_field", string.Empty);
        Assert.Contains("[login_button] Log in (disabled)", app.Screen);
        Assert.False(app.Tap("login_button"));
    }

    [Fact]
    public void ClosingThePasswordScreenReturnsToLoginSignedOut()
    {
        using var server = new LoopbackHttps(PasswordUserServer);
        Preferences.Hostname = server.Hostname;
        app.StartLauncher();
        app.Type("username_field", "jo");
        app.Tap("login_button");
        Assert.Contains("[password_cancel_button] Cancel", app.Screen);
        // Forgot password opens the server's page in the device's browser, over the password step.
        Assert.True(app.Tap("password_forgot_button"));
        Assert.Contains($"browser: https://{server.Hostname}/pwd.aspx", app.Screen);
        app.Back();
        Assert.Contains("[password_username] jo", app.Screen);

        app.Back();

        var screen = app.Screen;
        Assert.StartsWith("== LoginActivity", screen);
        Assert.DoesNotContain("dialog:", screen);
        Assert.DoesNotContain(server.Requests, r => (r.Method, r.PathAndQuery) == ("POST", "/api/tokens/basic"));
        Assert.Null(Preferences.AuthenticationSession);
    }
}
