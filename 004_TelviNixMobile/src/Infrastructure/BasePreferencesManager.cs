/*
 * Keeps app settings as text in the platform secure storage, with typed helpers that turn ints,
 * bools, invariant-culture dates and ServiceStack JSON objects into strings and back. Every read
 * goes through GetString, which blocks on the async read, ignores storage errors and falls back to
 * a caller-given default. Writes go through SetString or SetStringAsync, which can first pass the
 * old and new text to a change callback; the Azure hub settings use this to drop push
 * registrations. The host name, scan method and font size getters write their default back on
 * first read. Subclasses supply the install flag, user agent, app version and per-key defaults.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.Storage;
using ServiceStack;
using ServiceStack.Text;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure;

public abstract class BasePreferencesManager : IPreferencesManager
{
    /// <summary>
    /// Returned by DataWedgeIntentName while no intent name has been stored.
    /// </summary>
    private const string DefaultDataWedgeIntentName = "com.telvinix.scanwedge";
    /// <summary>
    /// Returned by DataWedgeIntentCategory while no category has been stored.
    /// </summary>
    private const string DefaultDataWedgeIntentCategory = "TelviNixScan";
    private readonly IPropertiesReader propertiesReader;
    /// <summary>
    /// Cache for LocaleId; filled on first read and kept for the life of this instance.
    /// </summary>
    private int? localeId;
    
    protected BasePreferencesManager(IPropertiesReader propertiesReader)
    {
        this.propertiesReader = propertiesReader;
    }
    
    /// <summary>
    /// Synchronous read shared by every getter in this class, including the int, bool, date and
    /// object helpers.
    /// </summary>
    protected string GetString(string key, string defaultValue)
    {
        var value = string.Empty;
        try
        {
            // Blocks the calling thread until the secure storage read completes.
            value = SecureStorage.GetAsync(key).Result;
        }
        catch (Exception)
        {
            //do nothing
        }

        // A missing key and a failed read both end here, so callers cannot tell them apart from an
        // unset setting.
        return value.DoesNotHaveValue() ? defaultValue : value;
    }

    [Obsolete("This method will be discontinued asap. Use the asynchronous method SetStringAsync instead.")]
    protected void SetString(string key, string value, Action<string, string> onChangeAction = null)
    {
        // Clearing a setting stores an empty string rather than null.
        if (value.DoesNotHaveValue())
            value = string.Empty;

        if (onChangeAction != null)
        {
            // The old value is read before the write, so the callback sees the previous and the
            // new text side by side.
            var existingValue = GetString(key, null);
            onChangeAction.Invoke(existingValue, value);
        }

        SecureStorage.SetAsync(key, value);
    }

    protected async Task SetStringAsync(string key, string value, Action<string, string> onChangeAction = null)
    {
        if (value.DoesNotHaveValue())
            value = string.Empty;

        if (onChangeAction != null)
        {
            // Same ordering as SetString: the callback runs before the new value is stored.
            var existingValue = GetString(key, null);
            onChangeAction.Invoke(existingValue, value);
        }

        await SecureStorage.SetAsync(key, value);
    }

    private int GetInt(string key, int defaultValue)
    {
        var value = GetString(key, null);
        if (value.DoesNotHaveValue())
            return defaultValue;

        // Text that is not a whole number, such as "abc", gives defaultValue rather than an
        // exception.
        return int.TryParse(value, out var intValue) ? intValue : defaultValue;
    }

    protected async Task SetIntAsync(string key, int value)
    {
        var stringValue = value.ToString();
        await SetStringAsync(key, stringValue);
    }

    [Obsolete("This method will be discontinued asap. Use the asynchronous method SetIntAsync instead.")]
    protected void SetInt(string key, int value)
    {
        var stringValue = value.ToString();
        SetString(key, stringValue);
    }

    protected bool GetBool(string key, bool defaultValue)
    {
        var value = GetString(key, null);
        if (value.DoesNotHaveValue())
            return defaultValue;

        // Only text bool.TryParse accepts, such as the "True" or "False" that SetBoolAsync writes,
        // counts; anything else gives defaultValue.
        return bool.TryParse(value, out var boolValue) ? boolValue : defaultValue;
    }

    protected async Task SetBoolAsync(string key, bool value)
    {
        var stringValue = value.ToString();
        await SetStringAsync(key, stringValue);
    }

    [Obsolete("This method will be discontinued asap. Use the asynchronous method SetBoolAsync instead.")]
    protected void SetBool(string key, bool value)
    {
        var stringValue = value.ToString();
        SetString(key, stringValue);
    }

    private T GetObject<T>(string key, T defaultValue)
        where T : class
    {
        // Stored JSON is read back with ServiceStack's DeserializeToObject, the counterpart of the
        // ToJson used by SetObjectAsync and SetObject.
        return GetString(key, null).NullOr(j => j.DeserializeToObject<T>(), defaultValue);
    }

    private async Task SetObjectAsync<T>(string key, T value)
        where T : class
    {
        var json = value.ToJson();
        await SetStringAsync(key, json);
    }

    [Obsolete("This method will be discontinued asap. Use the asynchronous method SetObjectAsync instead.")]
    private void SetObject<T>(string key, T value)
        where T : class
    {
        var json = value.ToJson();
        SetString(key, json);
    }

    protected DateTime? GetDateTime(string key, DateTime? defaultValue)
    {
        var dateTimeAsString = GetString(key, null);
        if (dateTimeAsString == null)
        {
            return defaultValue;
        }

        // A cleared date is stored as empty text; either GetString already returned null for it or
        // TryParse fails on it, so both paths give defaultValue.
        var dateTestValue = DateTime.TryParse(dateTimeAsString, CultureInfo.InvariantCulture,
            DateTimeStyles.None, out var d);

        return dateTestValue ? (DateTime?)d : defaultValue;
    }

    protected async Task SetDateTimeAsync(string key, DateTime? value)
    {
        string dateTimeAsString = null;
        if (value != null)
        {
            // The invariant general pattern keeps only whole seconds, so milliseconds and
            // DateTimeKind do not survive a save and reload.
            dateTimeAsString = value.Value.ToString(CultureInfo.InvariantCulture);
        }

        await SetStringAsync(key, dateTimeAsString);
    }

    /// <summary>
    /// Culture name of the current UI thread, matched against locale names from the lookup
    /// repository in LocaleId.
    /// </summary>
    private string LocaleString => Thread.CurrentThread.CurrentUICulture.Name;

    public AuthenticationSession AuthenticationSession
    {
        // Session is kept as JSON; null comes back when nothing has been stored.
        get => GetObject<AuthenticationSession>("authentication_session", null);
        set => SetObject("authentication_session", value);
    }

    /// <summary>
    /// False when no session is stored, because the null-conditional yields null, which does not
    /// equal FotUser.
    /// </summary>
    public bool CurrentUserIsFollowOnTracker => AuthenticationSession?.UserType == UserType.FotUser;

    /// <summary>
    /// Maps the host name through the same friendly-name table used for scan method and font size,
    /// so a known host shows as its environment label.
    /// </summary>
    public string EnvironmentDisplay => GetFriendlyNameFor(Hostname);

    public string ApplicationInstanceId => GetString("application_instance_id", null);
    public string AppVersionForLastLiveDatabaseSync => GetString("app_version_for_last_live_database_sync", null);
    public string AppVersionForLastReferenceDatabaseSync => GetString("app_version_for_last_reference_database_sync", null);
    public string AzureNotificationHubInstallationId => GetString("azure_notification_hub_installation_id", null);
    public string AzureNotificationHubListenConnectionString => GetString("azure_notification_hub_listen_connection_string", null);
    public string AzureNotificationHubName => GetString("azure_notification_hub_name", null);
    public bool CollectVolumeFilled => GetBool("collect_volume_filled", false);
    public string CurrentLogoutToken => GetString("current_logout_token", null);
    public string DataWedgeIntentCategory => GetString("data_wedge_intent_category", DefaultDataWedgeIntentCategory);
    public string DataWedgeIntentName => GetString("data_wedge_intent_name", DefaultDataWedgeIntentName);
    public string DateWedgeIntentDataKey => GetString("data_wedge_intent_data_key", null);
    /// <summary>
    /// With no stored unit the default is worked out from the device configuration on every read
    /// and is not saved.
    /// </summary>
    public string DistanceUom => GetString("distance_uom", GetDefaultDistanceUom());
    public string DistanceUomDisplay => GetFriendlyNameFor(DistanceUom);
    public bool HasBarcodeHardwareScanner => GetBool("has_hardware_scanner", false);
    public TcpPrinterInfo LabelPrinter => GetObject<TcpPrinterInfo>("label_printer", null);
    public DateTime? LastAppUpdatePrompt => GetDateTime("last_app_update_prompt", null);
    public AuditPreference LastAudit => GetObject<AuditPreference>("last_audit", null);
    public DateTime? LastLiveDbSync => GetDateTime("last_live_sync", null);
    public DateTime? LastPasswordWarningPrompt => GetDateTime("last_password_warning_prompt", null);
    public DateTime? LastReferenceDbSync => GetDateTime("last_reference_sync", null);
    public string LastSimulatedHardwareScan => GetString("last_simulated_hardware_scan", null);
    public int LiveDatabaseSizeInBytes => GetInt("live_database_size_in_bytes", 200000);

    public bool MicrophonePermissionDenied => GetBool("microphone_permission_denied", false);

    public BluetoothLeDevice PairedBluetoothRfidDevice => GetObject<BluetoothLeDevice>("paired_bluetooth_rfid_scanner", null);

    public bool PushNotificationPermissionDenied => GetBool("push_notification_permission_denied", false);

    public BluetoothPrinterInfo ReceiptPrinter => GetObject<BluetoothPrinterInfo>("receipt_printer", null);
    public int ReferenceDatabaseSizeInBytes => GetInt("reference_database_size_in_bytes", 100000);
    public bool RequireWifiForPhotoUploads => GetBool("require_wifi_for_photo_uploads", true);
    public int SendLogoutTokenAttempts => GetInt("send_logout_token_attempts", 0);
    public bool SimulateLabelPrinter => GetBool("simulate_label_printer", false);
    /// <summary>
    /// The stored number is cast straight to the enum, so a number with no matching member passes
    /// through unchanged.
    /// </summary>
    public SortTripGroupingMode SortTripGroupingMode => (SortTripGroupingMode)GetInt("sort_trip_grouping_mode", (int)SortTripGroupingMode.ByOrder);
    public SortTripSplitHardGoodsMode SortTripSplitHardGoodsMode => (SortTripSplitHardGoodsMode)GetInt("sort_trip_split_hard_goods_mode", (int)SortTripSplitHardGoodsMode.HardGoodsCombined);
    public bool VibrationEnabled => GetBool("vibration_enabled", true);
    public bool SecretModeEnabled => GetBool("secret_mode_enabled", false);

    public async Task SetApplicationInstanceIdAsync(string value)
    {
        await SetStringAsync("application_instance_id", value);
    }

    public async Task SetAppVersionForLastLiveDatabaseSyncAsync(string value)
    {
        await SetStringAsync("app_version_for_last_live_database_sync", value);
    }

    public async Task SetAppVersionForLastReferenceDatabaseSyncAsync(string value)
    {
        await SetStringAsync("app_version_for_last_reference_database_sync", value);
    }

    public async Task SetAzureNotificationHubListenConnectionStringAsync(string value)
    {
        // The callback unregisters push tags when an existing connection string is replaced by a
        // different one.
        await SetStringAsync("azure_notification_hub_listen_connection_string", value, UnregisterPushNotifications);
    }

    public async Task SetAzureNotificationHubNameAsync(string value)
    {
        // Same unregister rule as the connection string: only a change from one set value to
        // another triggers it.
        await SetStringAsync("azure_notification_hub_name", value, UnregisterPushNotifications);
    }
        
    public async Task SetAzureNotificationHubInstallationIdAsync(string value)
    {
        await SetStringAsync("azure_notification_hub_installation_id", value);
    }

    public async Task SetCollectVolumeFilledAsync(bool value)
    {
        await SetBoolAsync("collect_volume_filled", value);
    }

    public async Task SetCurrentLogoutTokenAsync(string value)
    {
        await SetStringAsync("current_logout_token", value);
    }

    public async Task SetDistanceUomAsync(string value)
    {
        await SetStringAsync("distance_uom", value);
    }

    public async Task SetDataWedgeIntentCategoryAsync(string value)
    {
        await SetStringAsync("data_wedge_intent_category", value);
    }

    public async Task SetDateWedgeIntentDataKeyAsync(string value)
    {
        await SetStringAsync("data_wedge_intent_data_key", value);
    }

    public async Task SetDataWedgeIntentNameAsync(string value)
    {
        await SetStringAsync("data_wedge_intent_name", value);
    }

    public async Task SetHasBarcodeHardwareScannerAsync(bool value)
    {
        await SetBoolAsync("has_hardware_scanner", value);
    }

    public async Task SetLabelPrinterAsync(TcpPrinterInfo value)
    {
        await SetObjectAsync("label_printer", value);
    }

    public async Task SetLastAppUpdatePromptAsync(DateTime? value)
    {
        await SetDateTimeAsync("last_app_update_prompt", value);
    }

    public async Task SetLastAuditAsync(AuditPreference value)
    {
        await SetObjectAsync("last_audit", value);
    }

    public async Task SetLastLiveDbSyncAsync(DateTime? value)
    {
        await SetDateTimeAsync("last_live_sync", value);
    }

    public async Task SetLastPasswordWarningPromptAsync(DateTime? value)
    {
        await SetDateTimeAsync("last_password_warning_prompt", value);
    }

    public async Task SetLastReferenceDbSyncAsync(DateTime? value)
    {
        await SetDateTimeAsync("last_reference_sync", value);
    }

    public async Task SetLastSimulatedHardwareScanAsync(string value)
    {
        await SetStringAsync("last_simulated_hardware_scan", value);
    }

    public async Task SetLiveDatabaseSizeInBytesAsync(int value)
    {
        await SetIntAsync("live_database_size_in_bytes", value);
    }

    public async Task SetMicrophonePermissionDeniedAsync(bool value)
    {
        await SetBoolAsync("microphone_permission_denied", value);
    }

    public async Task SetPairedBluetoothRfidDeviceAsync(BluetoothLeDevice value)
    {
        await SetObjectAsync("paired_bluetooth_rfid_scanner", value);
    }

    public async Task SetPushNotificationPermissionDeniedAsync(bool value)
    {
        await SetBoolAsync("push_notification_permission_denied", value);
    }

    public async Task SetReceiptPrinterAsync(BluetoothPrinterInfo value)
    {
        await SetObjectAsync("receipt_printer", value);
    }

    public async Task SetReferenceDatabaseSizeInBytesAsync(int value)
    {
        await SetIntAsync("reference_database_size_in_bytes", value);
    }

    public async Task SetRequireWifiForPhotoUploadsAsync(bool value)
    {
        await SetBoolAsync("require_wifi_for_photo_uploads", value);
    }

    public async Task SetSecretModeEnabledAsync(bool value)
    {
        await SetBoolAsync("secret_mode_enabled", value);
    }

    public async Task SetSendLogoutTokenAttemptsAsync(int value)
    {
        await SetIntAsync("send_logout_token_attempts", value);
    }

    public async Task SetSimulateLabelPrinterAsync(bool value)
    {
        await SetBoolAsync("simulate_label_printer", value);
    }

    public async Task SetSortTripGroupingModeAsync(SortTripGroupingMode value)
    {
        await SetIntAsync("sort_trip_grouping_mode", (int)value);
    }

    public async Task SetSortTripSplitHardGoodsModeAsync(SortTripSplitHardGoodsMode value)
    {
        await SetIntAsync("sort_trip_split_hard_goods_mode", (int)value);
    }

    public async Task SetVibrationEnabledAsync(bool value)
    {
        await SetBoolAsync("vibration_enabled", value);
    }

    private static string GetDefaultDistanceUom()
    {
        // Falls back to "miles" when the config manager or its current configuration is null, and
        // for any unit other than kilometers.
        var config = IoC.Resolve<IDeviceConfigManager>()?.Current;
        if (config == null)
            return "miles";

        return config.DistanceUnitOfMeasure switch
        {
            Models.DistanceUnitOfMeasures.Miles => "miles",
            Models.DistanceUnitOfMeasures.Kilometers => "kilometers",
            _ => "miles"
        };
    }
    
    /// <summary>
    /// Inverse of RequireWifiForPhotoUploads, which defaults to true, so this defaults to false.
    /// </summary>
    public bool AllowPhotoUploadWithoutWifi => !RequireWifiForPhotoUploads;

    public bool EnableTorchOnNewScan
    {
        get => GetBool("enable_torch_new_scan", false);
        set => SetBool("enable_torch_new_scan", value);
    }
    
    /// <summary>
    /// True for any stored RFID scanner type other than None; with nothing stored the default is
    /// None, so false.
    /// </summary>
    public bool HasRfidHardwareScanner => RfidHardwareScannerType != RfidHardwareScannerType.None;

    public string Hostname
    {
        get
        {
            // An empty host name is filled from the subclass default and saved, so later reads
            // find the stored value.
            var value = GetString("host_name", null);

            if (value.DoesNotHaveValue())
            {
                value = GetDefaultFor<string>("host_name");
                SetString("host_name", value);
            }

            return value;
        }
        set => SetString("host_name", value);
    }

    public string PreferredScanMethod
    {
        get
        {
            // A first read with nothing stored saves "camera" as the scan method.
            var value = GetString("preferred_scan_method", null);

            if (value.DoesNotHaveValue())
            {
                value = "camera";
                SetString("preferred_scan_method", value);
            }

            return value;
        }
        set => SetString("preferred_scan_method", value);
    }

    public string PreferredScanMethodDisplay => GetFriendlyNameFor(PreferredScanMethod);

    public string FontSize
    {
        get
        {
            // A first read with nothing stored saves "normal" as the font size.
            var setting = GetString("font_size", null);
            if (setting.DoesNotHaveValue())
            {
                setting = "normal";
                SetString("font_size", setting);
            }

            return setting;
        }
        set => SetString("font_size", value);
    }

    public string FontSizeDisplay => GetFriendlyNameFor(FontSize);

    /// <summary>
    /// Exact, case-sensitive comparison with the "hardware" value used in the friendly-name table.
    /// </summary>
    public bool PrefersHardwareScanner => PreferredScanMethod == "hardware";
    public int LocaleId
    {
        get
        {
            // The lookup runs once; later changes to the UI culture do not change the cached id.
            if (localeId == null)
            {
                var lookups = IoC.Resolve<LookupRepository>();
                var locales = lookups.GetLocales();

                // SingleOrDefault throws if two locales share the culture name.
                var userLocale = locales.SingleOrDefault(l => l.Name == LocaleString);

                if (userLocale != null)
                {
                    localeId = userLocale.Id;
                }
                else
                {
                    // With no name match the locale with the lowest Id is used; First throws if
                    // the repository returns no locales.
                    var sortedLocales = locales.OrderBy(l => l.Id);

                    localeId = sortedLocales.First().Id;
                }
            }

            return localeId.Value;
        }
    }

    /// <summary>
    /// A new configuration is built on each read from the current host name and the API key from
    /// the properties reader.
    /// </summary>
    public ServerConfiguration ServerConfig => new()
    {
        Hostname = Hostname,
        ApiKey = TelviNixApiKey
    };

    /// <summary>
    /// Case-insensitive check, so a stored host differing only in letter case still counts as
    /// production.
    /// </summary>
    public bool IsProductionHost => Hostname.Equals("www.app-host.example", StringComparison.CurrentCultureIgnoreCase);

    public BarcodeHardwareScannerType BarcodeHardwareScannerType
    {
        // With nothing stored this casts 0 to the enum, whichever member that is.
        get => (BarcodeHardwareScannerType)GetInt("hardware_scanner_type", 0);
        set => SetInt("hardware_scanner_type", (int)value);
    }

    public RfidHardwareScannerType RfidHardwareScannerType
    {
        get => (RfidHardwareScannerType)GetInt("rfid_hardware_scanner_type", (int)RfidHardwareScannerType.None);
        set => SetInt("rfid_hardware_scanner_type", (int)value);
    }

    /// <summary>
    /// Each option becomes a (display, value) pair; for example "miles" becomes the localized Miles
    /// label paired with "miles".
    /// </summary>
    public (string, string)[] GetListOptionsFor(string[] options)
    {
        return options.Select(o => (GetFriendlyNameFor(o), o)).ToArray();
    }

    private string TelviNixApiKey => propertiesReader.TelviNixApiKey;

    /// <summary>
    /// The table is rebuilt on each call so the hardware label reflects the scanner type stored at
    /// that moment.
    /// </summary>
    public string GetFriendlyNameFor(string settingValue)
    {
        if (settingValue.DoesNotHaveValue())
            return string.Empty;

        // An RFID scanner, when one is set, names the hardware option in place of the barcode
        // scanner type.
        var scannerType = HasRfidHardwareScanner
            ? RfidHardwareScannerType.GetFriendlyName()
            : BarcodeHardwareScannerType.GetFriendlyName();

        // A non-empty type name is wrapped in parentheses after the hardware label, giving the
        // scanner label followed by, say, " (X)".
        if (scannerType.HasValue())
            scannerType = $" ({scannerType})";

        var scannerDisplay = $"{LocalizableStrings.ScannerHardware}{scannerType}";

        var settingValueMaps = new Dictionary<string, string>()
        {
            { "camera", LocalizableStrings.ScannerCamera },
            { "hardware", scannerDisplay },
            { "normal", LocalizableStrings.FontSizeNormal },
            { "large", LocalizableStrings.FontSizeLarge },
            { "extra_large", LocalizableStrings.FontSizeExtraLarge },
            { "miles", LocalizableStrings.Miles },
            { "kilometers", LocalizableStrings.Kilometers },
            { "qa2a.app-host.example", "ta-qa2" },
            { "staging.app-host.example", "Staging" },
            { "test.app-host.example", LocalizableStrings.EnvironmentTest },
            { "www.app-host.example", LocalizableStrings.EnvironmentProduction },
        };

        // Values missing from the table, such as an unlisted host name, are returned unchanged.
        return !settingValueMaps.ContainsKey(settingValue) ? settingValue : settingValueMaps[settingValue];
    }

    /// <summary>
    /// Same host mapping as GetFriendlyNameFor but with fixed English names; any other host,
    /// including null, is returned as given.
    /// </summary>
    public static string GetNonLocalizedEnvironmentName(string hostName)
    {
        string name = hostName;

        switch (hostName)
        {
            case "qa2a.app-host.example":
                name = "ta-qa2";
                break;
            case "staging.app-host.example":
                name = "Staging";
                break;
            case "test.app-host.example":
                name = "Test";
                break;
            case "www.app-host.example":
                name = "Production";
                break;
        }

        return name;
    }

    public Dictionary<int, int> TruckDeliveryCounters
    {
        // With nothing stored a new empty dictionary comes back; changes to it are only saved when
        // the whole dictionary is assigned back.
        get => GetObject("truck_delivery_counters", new Dictionary<int, int>());
        set => SetObject("truck_delivery_counters", value);
    }
    public Dictionary<int, int> OnlineDeliveryCounters
    {
        // Same save rule as TruckDeliveryCounters: edit the returned dictionary, then assign it
        // back.
        get => GetObject("online_delivery_counters", new Dictionary<int, int>());
        set => SetObject("online_delivery_counters", value);
    }

    public async Task SetSecretAsync(string key, string value)
    {
        // The key is matched case-insensitively against the two property names; any other key is
        // ignored without error.
        if (key.EqualsIgnoreCase(nameof(AzureNotificationHubName)))
            await SetAzureNotificationHubNameAsync(value);
        else if (key.EqualsIgnoreCase(nameof(AzureNotificationHubListenConnectionString)))
            await SetAzureNotificationHubListenConnectionStringAsync(value);
    }
    
    public PushedOrderDetails UrgentOrder
    {
        // Stored as JSON; null when no urgent order is saved.
        get => GetObject<PushedOrderDetails>("urgent_order_details", null);
        set => SetObject("urgent_order_details", value);
    }
    
    public PushedOrderDetails PushedOrder
    {
        get => GetObject<PushedOrderDetails>("pushed_order_details", null);
        set => SetObject("pushed_order_details", value);
    }

    /// <summary>
    /// Unregisters only when a set value is replaced by a different set value; a first assignment,
    /// a clear or the same value does nothing.
    /// </summary>
    private void UnregisterPushNotifications(string oldValue, string newValue)
    {
        if (oldValue.DoesNotHaveValue() || newValue.DoesNotHaveValue() || oldValue.Equals(newValue))
            return;

        IoC.Resolve<IPushNotificationRegistrationService>().UnregisterTags();
        // Resets the registered flag to false so registration can run again with the new hub
        // details.
        IoC.Resolve<AppData>().Set("PushNotificationsRegistered", default(bool));
    }

    public bool IsVoiceEntryMicAutoEnabled
    {
        // Defaults to true when nothing is stored.
        get => GetBool("is_voice_entry_mic_auto_enabled", true);
        set => SetBool("is_voice_entry_mic_auto_enabled", value);
    }

    public bool AutoAdvanceToNextFieldVoiceEntry
    {
        get => GetBool("auto_advance_to_next_field_voice_entry_2", true);
        set => SetBool("auto_advance_to_next_field_voice_entry_2", value);
    }

    public bool UseVolumeButtonsForVoiceNavigation
    {
        get => GetBool("use_vol_button_voice_navigation", false);
        set => SetBool("use_vol_button_voice_navigation", value);
    }

    /// <summary>
    /// A fresh empty dictionary is returned when nothing is stored; changes persist once the setter
    /// is assigned.
    /// </summary>
    public Dictionary<string, RfidScreenSettings> RfidScreenSettings
    {
        get => GetObject("rfid_screen_settings", new Dictionary<string, RfidScreenSettings>());
        set => SetObject("rfid_screen_settings", value);
    }

    public int RfidPowerPercentage => GetInt("rfid_power_percentage", 100);

    public int GetRfidPowerPercentage(string screenSettingsKey)
    {
        var screenSettings = RfidScreenSettings;
        // A null key or a screen without its own entry falls back to the global percentage, which
        // is 100 when nothing is stored.
        return screenSettingsKey != null && screenSettings.TryGetValue(screenSettingsKey, out var settings)
            ? settings.PowerPercentage
            : RfidPowerPercentage;
    }

    /// <summary>
    /// Supplied by each platform subclass.
    /// </summary>
    public abstract string InstallFlag { get; set; }

    /// <summary>
    /// Subclass default for a key; Hostname uses it for the "host_name" key when nothing is stored.
    /// </summary>
    protected abstract T GetDefaultFor<T>(string key);

    public abstract string UserAgent { get; }

    public abstract string AppVersion { get; }
}
