/*
 * Declares the settings-store contract and the fixed string codes that a few settings use. Most
 * settings are read-only properties paired with a Set...Async method, so reads are synchronous and
 * writes are asynchronous. A few are plain get/set properties: session, hostname, scan method,
 * font size, scanner types, delivery counters, pushed orders, RFID screen settings and install
 * flag. The static classes hold the string codes, and each array lists its class's codes in a
 * fixed order.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Infrastructure.Printing;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Interfaces
{
    /// <summary>
    /// Values for the "preferred scan method" setting.
    /// </summary>
    public static class PreferredScanMethods
    {
        public const string Camera = "camera";
        public const string Hardware = "hardware";

        /// <summary>
        /// Camera first, then Hardware; the array holds every code this class defines.
        /// </summary>
        public static readonly string[] All = { Camera, Hardware  };
    }

    /// <summary>
    /// static enumeration that help define Font sizese.
    /// </summary>
    public static class FontSizes
    {
        public const string Normal = "normal";
        public const string Large = "large";
        public const string ExtraLarge = "extra_large";

        /// <summary>
        /// Ordered from smallest to largest, so index 0 is Normal; the ExtraLarge code uses an
        /// underscore.
        /// </summary>
        public static readonly string[] AllSizes = { Normal, Large, ExtraLarge };
    }

    public static class DistanceUnitOfMeasures
    {
        public const string Kilometers = "kilometers";
        public const string Miles = "miles";
        /// <summary>
        /// Both unit codes, kilometers first.
        /// </summary>
        public static readonly string[] All = { Kilometers, Miles };
    }

    /// <summary>
    /// The app's persisted settings: session, server, scanner, printer, sync and voice entry
    /// preferences.
    /// </summary>
    public interface IPreferencesManager
    {
        AuthenticationSession AuthenticationSession { get; set; }
        bool CurrentUserIsFollowOnTracker { get; }
        string EnvironmentDisplay { get; }
        string ApplicationInstanceId { get; }
        string AppVersionForLastLiveDatabaseSync { get; }
        string AppVersionForLastReferenceDatabaseSync { get; }
        string AzureNotificationHubInstallationId { get; }
        string AzureNotificationHubListenConnectionString { get; }
        string AzureNotificationHubName { get; }
        string CurrentLogoutToken { get; }
        string DataWedgeIntentCategory { get; }
        string DataWedgeIntentName { get; }
        string DateWedgeIntentDataKey { get; }
        /// <summary>
        /// A string setting; the DistanceUnitOfMeasures codes are the unit values this file
        /// declares.
        /// </summary>
        string DistanceUom { get; }
        bool HasBarcodeHardwareScanner { get; }
        TcpPrinterInfo LabelPrinter { get; }
        AuditPreference LastAudit { get; }
        DateTime? LastLiveDbSync { get; }
        DateTime? LastReferenceDbSync { get; }
        string LastSimulatedHardwareScan { get; }
        /// <summary>
        /// Stored as int, so a size above 2,147,483,647 bytes (about 2 GiB) cannot be held;
        /// SetLiveDatabaseSizeInBytesAsync takes the same type.
        /// </summary>
        int LiveDatabaseSizeInBytes { get; }
        bool MicrophonePermissionDenied { get; }
        BluetoothLeDevice PairedBluetoothRfidDevice { get; }
        bool PushNotificationPermissionDenied { get; }
        BluetoothPrinterInfo ReceiptPrinter { get; }
        int ReferenceDatabaseSizeInBytes { get; }
        bool RequireWifiForPhotoUploads { get; }
        int SendLogoutTokenAttempts { get; }
        bool SimulateLabelPrinter { get; }
        SortTripGroupingMode SortTripGroupingMode { get; }
        SortTripSplitHardGoodsMode SortTripSplitHardGoodsMode { get; }
        bool VibrationEnabled { get; }
        bool SecretModeEnabled { get; }
        /// <summary>
        /// Settable directly, unlike VibrationEnabled and the other flags nearby, which this
        /// interface changes only through their async setters.
        /// </summary>
        bool EnableTorchOnNewScan { get; set; }
        bool HasRfidHardwareScanner { get; }
        string Hostname { get; set; }
        string PreferredScanMethod { get; set; }
        string PreferredScanMethodDisplay { get; }
        string FontSize { get; set; }
        string FontSizeDisplay { get; }
        bool PrefersHardwareScanner { get; }
        int LocaleId { get; }
        ServerConfiguration ServerConfig { get; }
        bool IsProductionHost { get; }
        BarcodeHardwareScannerType BarcodeHardwareScannerType { get; set; }
        RfidHardwareScannerType RfidHardwareScannerType { get; set; }
        /// <summary>
        /// Keys and values are both int; the setter replaces the whole dictionary.
        /// </summary>
        Dictionary<int, int> TruckDeliveryCounters { get; set; }
        PushedOrderDetails UrgentOrder { get; set; }
        PushedOrderDetails PushedOrder { get; set; }
        bool IsVoiceEntryMicAutoEnabled { get; }
        bool AutoAdvanceToNextFieldVoiceEntry { get; }
        bool UseVolumeButtonsForVoiceNavigation { get; }
        /// <summary>
        /// RFID power levels saved per screen, keyed by the screen's key name.
        /// </summary>
        Dictionary<string, RfidScreenSettings> RfidScreenSettings { get; set; }
        int RfidPowerPercentage { get; }
        string InstallFlag { get; set; }
        string UserAgent { get; }
        string AppVersion { get; }

        (string, string)[] GetListOptionsFor(string[] options);
        /// <summary>
        /// The power saved for the given screen key, else the global RFID power percentage.
        /// </summary>
        int GetRfidPowerPercentage(string screenSettingsKey);
        /// <summary>
        /// Each Set...Async method takes the same type as the property it is named after; the
        /// DateTime? setters accept null.
        /// </summary>
        Task SetApplicationInstanceIdAsync(string value);
        Task SetAppVersionForLastLiveDatabaseSyncAsync(string value);
        Task SetAppVersionForLastReferenceDatabaseSyncAsync(string value);
        Task SetAzureNotificationHubListenConnectionStringAsync(string value);
        Task SetAzureNotificationHubInstallationIdAsync(string value);
        Task SetCurrentLogoutTokenAsync(string value);
        Task SetDataWedgeIntentCategoryAsync(string value);
        Task SetDateWedgeIntentDataKeyAsync(string value);
        Task SetDataWedgeIntentNameAsync(string value);
        Task SetHasBarcodeHardwareScannerAsync(bool value);
        Task SetLabelPrinterAsync(TcpPrinterInfo value);
        /// <summary>
        /// SetLastAppUpdatePromptAsync and SetLastPasswordWarningPromptAsync have no property of
        /// the same name on this interface.
        /// </summary>
        Task SetLastAppUpdatePromptAsync(DateTime? value);
        Task SetLastLiveDbSyncAsync(DateTime? value);
        Task SetLastPasswordWarningPromptAsync(DateTime? value);
        Task SetLastReferenceDbSyncAsync(DateTime? value);
        Task SetLiveDatabaseSizeInBytesAsync(int value);
        Task SetMicrophonePermissionDeniedAsync(bool value);
        /// <summary>
        /// BluetoothLeDevice marks DisplayName with JsonIgnore, so only Address and Name appear in
        /// its JSON form.
        /// </summary>
        Task SetPairedBluetoothRfidDeviceAsync(BluetoothLeDevice value);
        Task SetPushNotificationPermissionDeniedAsync(bool value);
        Task SetReceiptPrinterAsync(BluetoothPrinterInfo value);
        Task SetReferenceDatabaseSizeInBytesAsync(int value);
        Task SetRequireWifiForPhotoUploadsAsync(bool value);
        Task SetSecretModeEnabledAsync(bool value);
        Task SetSendLogoutTokenAttemptsAsync(int value);
        Task SetSimulateLabelPrinterAsync(bool value);
        Task SetSortTripGroupingModeAsync(SortTripGroupingMode value);
        Task SetSortTripSplitHardGoodsModeAsync(SortTripSplitHardGoodsMode value);
        Task SetVibrationEnabledAsync(bool value);
        /// <summary>
        /// Sets the setting named by key; only the notification hub settings are accepted.
        /// </summary>
        Task SetSecretAsync(string key, string value);
    }
}
