using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.App;

/// <summary>
/// The screens that controllers open reach their activities: the start screen's controller sends a
/// signed-in user home, or to login with the reason when the session can't go on. The device holds
/// the session and databases when the app starts.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class NavigationTests : IDisposable
{
    private readonly AndroidApp app;

    public NavigationTests(AndroidApp app)
    {
        this.app = app;
    }

    private static IPreferencesManager Preferences => IoC.Resolve<IPreferencesManager>();

    public void Dispose()
    {
        Preferences.AuthenticationSession = null;
        Preferences.InstallFlag = null;
        app.Restart();
    }

    [Theory]
    [InlineData(true, "== HomeActivity")]
    [InlineData(false, "== LoginActivity")]
    public void StartingSignedInGoesHomeUnlessTheDatabasesCameWithAnotherAppVersion(bool sameVersion, string screen)
    {
        InstalledDatabases.Install(app.DocumentsDirectory);
        var version = sameVersion ? Preferences.AppVersion : Preferences.AppVersion + ".1";
        Preferences.SetAppVersionForLastReferenceDatabaseSyncAsync(version).Wait();
        Preferences.SetAppVersionForLastLiveDatabaseSyncAsync(version).Wait();
        Preferences.InstallFlag = Guid.Empty.ToString();
        Preferences.AuthenticationSession = new AuthenticationSession
        {
            UserId = 7, Token = "t1", UserType = UserType.ClientUser, DefaultLocationTId = 3, Expiration = DateTime.UtcNow.AddHours(1)
        };
        app.Restart();

        app.StartLauncher();

        var shown = app.Screen;
        Assert.StartsWith(screen, shown);
        Assert.Equal(!sameVersion, shown.Contains(LocalizableStrings.LoginRequired));
        Assert.Equal(sameVersion, File.Exists(Path.Combine(app.DocumentsDirectory, "live.sqlite")));
    }
}
