using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.App;

/// <summary>
/// The settings kept by AndroidPreferencesManager (secure storage, and shared preferences for the
/// install flag) in the app's data.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class PreferencesTests : IDisposable
{
    private readonly AndroidApp app;

    public PreferencesTests(AndroidApp app)
    {
        this.app = app;
    }

    private static IPreferencesManager Preferences => IoC.Resolve<IPreferencesManager>();

    public void Dispose()
    {
        Preferences.InstallFlag = null;
        Preferences.EnableTorchOnNewScan = false;
    }

    [Fact]
    public void StoredSettingsSurviveARestartOfTheApp()
    {
        var before = Preferences;
        before.Hostname = "tnx.test:8443";
        before.EnableTorchOnNewScan = true;
        before.InstallFlag = "installed";

        app.Restart();

        var after = Preferences;
        Assert.NotSame(before, after);
        Assert.Equal(("tnx.test:8443", true, "installed"), (after.Hostname, after.EnableTorchOnNewScan, after.InstallFlag));
        app.StartLauncher();
        Assert.Contains("tnx.test:8443", app.Screen);
    }
}
