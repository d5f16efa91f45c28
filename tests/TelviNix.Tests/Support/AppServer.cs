using System.Net;
using System.Net.Security;
using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Server;

namespace TelviNix.Tests.Support;

/// <summary>
/// The app's server (stubs/Server) running in the test process on a free port, with a data folder of its own made
/// from the seed. The AndroidApp collection shares one (ask for it in a test's constructor beside AndroidApp); a
/// test that needs fresh data starts its own with <c>using var server = new AppServer();</c>. While it runs, the
/// process accepts its certificate and leaves every other one to the app's CertificateValidation.
/// </summary>
public sealed class AppServer : IDisposable
{
    private readonly TelviNixServer server = TelviNixServer.Start();
    private readonly RemoteCertificateValidationCallback previous;

    public AppServer()
    {
        previous = ServicePointManager.ServerCertificateValidationCallback;
        Trust();
    }

    /// <summary>The value of the app's host name setting that points at this server.</summary>
    public string Hostname => server.Hostname;

    /// <summary>The server's services: its store, and the requests that the app posted (<c>Api.Received&lt;Delivery&gt;()</c>).</summary>
    public Api Api => server.Api;

    /// <summary>
    /// Accepts the server's certificate (again, after a start of the app, which adds the app's own validation).
    /// </summary>
    public void Trust() => ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
        certificate?.GetCertHashString() == server.Certificate.GetCertHashString()
        || CertificateValidation.ServerCertificateValidationCallback(sender, certificate, chain, errors);

    public void Dispose()
    {
        server.Dispose();
        ServicePointManager.ServerCertificateValidationCallback = previous;
    }
}

public static class AppServerSignIn
{
    /// <summary>
    /// Signs in as a seeded user (by default the driver "jo") through the real login and password screens against
    /// the server, from a fresh start of the app (its screens closed, no session, no databases), and returns on the
    /// home screen once the first sync has installed the server's databases.
    /// </summary>
    public static void SignIn(this AndroidApp app, AppServer server, string user = "jo", string password = "secret")
    {
        app.Restart();
        server.Trust();
        var preferences = IoC.Resolve<IPreferencesManager>();
        preferences.AuthenticationSession = null;
        preferences.Hostname = server.Hostname;
        IoC.Resolve<IDatabaseManager>().DeleteDatabases();
        app.StartLauncher();
        app.Type("username_field", user);
        app.Tap("login_button");
        app.Type("password_field", password);
        app.Tap("password_login_button");
        var until = DateTime.UtcNow.AddSeconds(30);
        while (app.Screen.Contains("[progress_title]") && DateTime.UtcNow < until)
        {
            Thread.Sleep(50);
        }
    }
}
