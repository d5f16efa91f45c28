using Android.App;
using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Tests.Support;
using Xunit;
using Xunit.Abstractions;
namespace TelviNix.Tests.Scratch;
[Collection(AndroidAppCollection.Name)]
public class ScratchTests(AndroidApp app, ITestOutputHelper output)
{
    private static IPreferencesManager Preferences => IoC.Resolve<IPreferencesManager>();
    [Fact]
    public void Sign()
    {
        InstalledDatabases.Install(app.DocumentsDirectory);
        Preferences.SetAppVersionForLastReferenceDatabaseSyncAsync(Preferences.AppVersion).Wait();
        Preferences.SetAppVersionForLastLiveDatabaseSyncAsync(Preferences.AppVersion).Wait();
        Preferences.InstallFlag = Guid.Empty.ToString();
        Preferences.AuthenticationSession = new AuthenticationSession { UserId = 7, Token = "t1", UserType = UserType.ClientUser, DefaultLocationTId = 3, Expiration = DateTime.UtcNow.AddHours(1) };
        app.Restart();
        app.StartLauncher();
        output.WriteLine(app.Screen);
        Task<SignatureData> result = null;
        app.Run(() => result = IoC.Resolve<INavigationProvider>().ShowModalAsync<SignatureData>((IAdapter)ActivityThread.CurrentActivity, MobileViews.CollectSignature, new CollectSignatureOptions { SignersName = "Ann" }));
        output.WriteLine(app.Screen);
        output.WriteLine("sign " + app.Sign("collect_signature_pad"));
        output.WriteLine(app.Screen);
        output.WriteLine("done " + app.Menu("Done"));
        output.WriteLine(app.Screen);
        output.WriteLine($"result {result.IsCompleted} {result.Result?.Bytes?.Length} {result.Result?.Lines?.Count}");
    }
}
