using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Screens;

/// <summary>
/// Jobs of the settings (the drawer's Settings, or the login screen's): font size, Wi-Fi for photo
/// uploads, the server to sign in to, the DataWedge intent that scans arrive by, the RFID reader, and
/// the commit log; and of the user settings: the working location.
/// </summary>
[Collection(AndroidAppCollection.Name)]
public class SettingsTests(AndroidApp app, AppServer server) : IDisposable
{
    private static IPreferencesManager Preferences => IoC.Resolve<IPreferencesManager>();

    public void Dispose()
    {
        Preferences.AuthenticationSession = null;
        Preferences.FontSize = "normal";
        Preferences.SetSecretModeEnabledAsync(false).Wait();
        Preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.None;
        Preferences.RfidHardwareScannerType = RfidHardwareScannerType.None;
        Preferences.SetHasBarcodeHardwareScannerAsync(false).Wait();
        Preferences.PreferredScanMethod = "camera";
    }

    [Fact]
    public void TheFontSizePickedIsKept()
    {
        app.SignIn(server);
        app.Menu("Settings");

        app.Tap("settings_font_size");
        Assert.True(app.Dialog("Font size large"));

        Assert.Contains("[settings_font_size] Settings font size: Font size large", app.Screen);
        Assert.Equal("large", Preferences.FontSize);
    }

    [Fact]
    public void PhotoUploadsNeedNotWaitForWiFi()
    {
        using var photoServer = new AppServer();
        photoServer.Api.Store.DeviceConfig.PhotoCaptureEnabled = true;
        app.SignIn(photoServer);
        app.Menu("Settings");

        Assert.True(Preferences.RequireWifiForPhotoUploads);
        Assert.True(app.Tap("settings_require_wifi"));

        Assert.False(Preferences.RequireWifiForPhotoUploads);
        Preferences.SetRequireWifiForPhotoUploadsAsync(true).Wait();
    }

    [Fact]
    public void SignedOutTheServerIsPickedFromTheConfiguredOnes()
    {
        app.SignIn(server);
        app.Menu("Log out");
        app.Dialog("Logout");

        app.Tap("settings_button");
        Assert.DoesNotContain("settings_datawedge", app.Screen);
        app.Tap("settings_environment");
        Assert.True(app.Dialog("localhost:5443"));

        Assert.Equal("localhost:5443", Preferences.Hostname);
    }

    [Fact]
    public void ScansArriveByTheDataWedgeIntentOfTheSettings()
    {
        app.SignIn(server);
        app.Menu("Settings");
        app.Tap("settings_datawedge");
        app.Type("datawedge_intent_name", "com.example.scan");
        app.Type("datawedge_intent_category", "android.intent.category.DEFAULT");
        app.Type("datawedge_intent_data_key", "scan_data");
        app.Menu("Done");
        app.Menu("Done");
        Preferences.BarcodeHardwareScannerType = BarcodeHardwareScannerType.GenericIntent;

        app.Tap("drawer_inventory_location");
        Assert.True(app.Scan("T1"));
        app.Menu("Done");

        Assert.Equal(("com.example.scan", "scan_data"), (Preferences.DataWedgeIntentName, Preferences.DateWedgeIntentDataKey));
        Assert.Contains("[drawer_inventory_location] Drawer truck: Truck 1", app.Screen);
    }

    [Fact]
    public void AWorkingLocationPickedInTheUserSettingsReachesTheServer()
    {
        using var ownServer = new AppServer();
        app.SignIn(ownServer);
        app.Menu("User settings");

        Assert.True(app.Tap("user_settings_working_location"));
        Assert.Contains("2. North Branch", app.Screen);
        app.Tap("searchable_list_items", 2);
        Assert.True(app.Menu("Done"));

        Assert.Contains("[drawer_working_location] Drawer location: North Branch", app.Screen);
        Assert.Equal(3, ownServer.Api.Store.Users.Single(u => u.UserName == "jo").DefaultLocationId);
    }

    [Fact]
    public void TheRfidReaderTypeMakesHardwareTheScanMethod()
    {
        using var rfidServer = new AppServer();
        rfidServer.Api.Store.DeviceConfig.EnableRfidScanningOnTAMobile7 = true;
        app.SignIn(rfidServer);
        app.Menu("Settings");

        app.Tap("settings_rfid");
        app.Tap("rfid_hardware_type");
        Assert.Contains("3. RFID HID", app.Screen);
        app.Tap("searchable_list_items", 3);
        Assert.Contains($"[rfid_instructions] {LocalizableStrings.TapToSelectRfidDevice}", app.Screen);
        app.Menu("Done");

        Assert.Equal((RfidHardwareScannerType.GenericHid, "hardware"), (Preferences.RfidHardwareScannerType, Preferences.PreferredScanMethod));
    }

    [Fact]
    public void TheCommitLogWantsTheSupportPassword()
    {
        app.SignIn(server);
        app.Menu("Settings");
        for (var tap = 0; tap < 10; tap++)
        {
            app.Tap("settings_version");
        }

        Assert.True(app.LongPress());
        Assert.True(app.Dialog("Commit log"));
        app.Type("commit_log_password", "guess");
        app.Tap("commit_log_show");

        var screen = app.Screen;
        Assert.StartsWith("== CommitLogActivity", screen);
        Assert.Contains("dialog: Invalid password: Invalid password", screen);
    }
}
