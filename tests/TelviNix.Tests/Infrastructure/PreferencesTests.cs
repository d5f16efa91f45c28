using TelviNix.Mobile;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using DistanceUnitOfMeasures = TelviNix.Mobile.Models.DistanceUnitOfMeasures;
using TelviNix.Tests.Support;
using Xunit;
using SecureStorage = Microsoft.Maui.Storage.SecureStorage;

namespace TelviNix.Tests.Infrastructure;

/// <summary>
/// The user's settings kept on the device (BasePreferencesManager over the secure store).
/// </summary>
[Collection(AppHostCollection.Name)]
public class PreferencesTests
{
    private readonly AppHost host;

    public PreferencesTests(AppHost host)
    {
        this.host = host;
        host.Reset(new DeviceConfig { DistanceUnitOfMeasure = DistanceUnitOfMeasures.Kilometers });
    }

    private IPreferencesManager Preferences => host.Preferences;

    [Fact]
    public async Task Settings_are_kept_and_read_back_by_a_later_preferences_instance()
    {
        var lastSync = new DateTime(2024, 3, 5, 14, 0, 0);
        await Preferences.SetReceiptPrinterAsync(new BluetoothPrinterInfo("MP-1", "00:11:22:33:44:55", PrinterLanguage.Toshiba));
        await Preferences.SetVibrationEnabledAsync(false);
        await Preferences.SetLastLiveDbSyncAsync(lastSync);
        await Preferences.SetSortTripGroupingModeAsync(SortTripGroupingMode.ByProductCode);
        Preferences.AuthenticationSession = new AuthenticationSession { UserId = 7, FirstName = "Ann" };

        var later = new AndroidPreferencesManager(IoC.Resolve<IPropertiesReader>());

        Assert.Equal(("00:11:22:33:44:55", PrinterLanguage.Toshiba), (later.ReceiptPrinter.Address, later.ReceiptPrinter.PrinterLanguage));
        Assert.False(later.VibrationEnabled);
        Assert.Equal(lastSync, later.LastLiveDbSync);
        Assert.Equal(SortTripGroupingMode.ByProductCode, later.SortTripGroupingMode);
        Assert.Equal(7, later.AuthenticationSession.UserId);
    }

    [Fact]
    public void Unset_settings_read_their_defaults()
    {
        Assert.True(Preferences.VibrationEnabled);
        Assert.True(Preferences.RequireWifiForPhotoUploads);
        Assert.Equal(200000, Preferences.LiveDatabaseSizeInBytes);
        Assert.Equal("com.telvinix.scanwedge", Preferences.DataWedgeIntentName);
        Assert.Null(Preferences.AuthenticationSession);
        Assert.Empty(Preferences.TruckDeliveryCounters);
        Assert.Equal("kilometers", Preferences.DistanceUom);
    }

    [Theory]
    [InlineData("live_database_size_in_bytes", "lots")]
    [InlineData("live_database_size_in_bytes", "")]
    public async Task A_stored_value_that_cannot_be_read_gives_the_default(string key, string stored)
    {
        await SecureStorage.Default.SetAsync(key, stored);

        Assert.Equal(200000, Preferences.LiveDatabaseSizeInBytes);
    }

    [Fact]
    public void The_server_is_the_configured_default_host_until_another_is_chosen()
    {
        Assert.Equal("https://127.0.0.1:9/api/", Preferences.ServerConfig.BaseUrl);
        Assert.Equal("api-key", Preferences.ServerConfig.ApiKey);

        Preferences.Hostname = "www.app-host.example";

        Assert.Equal("https://www.app-host.example/api/", Preferences.ServerConfig.BaseUrl);
        Assert.True(Preferences.IsProductionHost);
    }

    [Theory]
    [InlineData("camera", "Scanner camera")]
    [InlineData("kilometers", "Kilometers")]
    [InlineData("www.app-host.example", "Environment production")]
    [InlineData("my.own.host", "my.own.host")]
    [InlineData("", "")]
    public void Settings_are_shown_by_their_display_names(string value, string expected)
    {
        Assert.Equal((expected, value), Assert.Single(Preferences.GetListOptionsFor(new[] { value })));
    }

    [Theory]
    [InlineData(RfidHardwareScannerType.None, BarcodeHardwareScannerType.ZebraDataWedge, "Scanner hardware (Zebra)")]
    [InlineData(RfidHardwareScannerType.TrovanLID710, BarcodeHardwareScannerType.ZebraDataWedge, "Scanner hardware (Trovan LID-710)")]
    [InlineData(RfidHardwareScannerType.None, BarcodeHardwareScannerType.None, "Scanner hardware")]
    public void The_hardware_scan_method_names_the_scanner_in_use(RfidHardwareScannerType rfid, BarcodeHardwareScannerType barcode, string expected)
    {
        Preferences.RfidHardwareScannerType = rfid;
        Preferences.BarcodeHardwareScannerType = barcode;
        Preferences.PreferredScanMethod = "hardware";

        Assert.Equal(expected, Preferences.PreferredScanMethodDisplay);
        Assert.True(Preferences.PrefersHardwareScanner);
    }

    [Fact]
    public void A_screens_own_RFID_power_wins_over_the_general_one()
    {
        Preferences.RfidScreenSettings = new Dictionary<string, RfidScreenSettings> { ["Audit"] = new() { PowerPercentage = 40 } };

        Assert.Equal(40, Preferences.GetRfidPowerPercentage("Audit"));
        Assert.Equal(100, Preferences.GetRfidPowerPercentage("Fill"));
        Assert.Equal(100, Preferences.GetRfidPowerPercentage(null));
    }

    [Theory]
    [InlineData(null, "Endpoint=a", false)]
    [InlineData("Endpoint=a", "Endpoint=a", false)]
    [InlineData("Endpoint=a", "", false)]
    [InlineData("Endpoint=a", "Endpoint=b", true)]
    public async Task Moving_to_another_notification_hub_unregisters_the_devices_push_tags(string before, string after, bool unregisters)
    {
        var push = HostDouble<IPushNotificationRegistrationService>.Create();
        IoC.Register(push.Instance);
        await Preferences.SetAzureNotificationHubListenConnectionStringAsync(before);
        IoC.Resolve<AppData>().Set("PushNotificationsRegistered", true);

        await Preferences.SetSecretAsync("azurenotificationhublistenconnectionstring", after);

        Assert.Equal(unregisters, push.Called(nameof(IPushNotificationRegistrationService.UnregisterTags)));
        Assert.Equal(!unregisters, IoC.Resolve<AppData>().Get<bool>("PushNotificationsRegistered"));
        Assert.Equal(after, Preferences.AzureNotificationHubListenConnectionString ?? "");
    }

    [Fact]
    public async Task Only_the_notification_hub_settings_can_be_set_as_secrets()
    {
        await Preferences.SetSecretAsync("host_name", "10.0.0.1");
        await Preferences.SetSecretAsync("AzureNotificationHubName", "hub-1");

        Assert.Equal("127.0.0.1:9", Preferences.Hostname);
        Assert.Equal("hub-1", Preferences.AzureNotificationHubName);
    }
}
