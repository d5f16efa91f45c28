/*
 * Gives named feature checks that compare the device's API level with the first Android release
 * offering each feature. Callers can then branch before touching newer platform APIs.
 */
using Android.OS;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    public static class AndroidSupportProvider
    {
        public static bool SupportsNotificationChannels => AtLeast(BuildVersionCodes.O);
        public static bool SupportsVibrationEffects => AtLeast(BuildVersionCodes.O);
        /// <summary>
        /// WebView is gated one release above the O checks, at O_Mr1 (API 27).
        /// </summary>
        public static bool SupportsWebView => AtLeast(BuildVersionCodes.O_Mr1);
        public static bool SupportsLongVersionCode => AtLeast(BuildVersionCodes.P);
        public static bool SupportsBlendModeColorFilter => AtLeast(BuildVersionCodes.Q);
        public static bool SupportsWindowMetrics => AtLeast(BuildVersionCodes.R);
        public static bool SupportsHidingSystemBarsCorrectly => AtLeast(BuildVersionCodes.R);
        public static bool SupportsBluetoothScanPermission => AtLeast(BuildVersionCodes.S);
        public static bool SupportsVibratorManager => AtLeast(BuildVersionCodes.S);
        public static bool SupportsMemorySafeBluetoothCalls => AtLeast(BuildVersionCodes.Tiramisu);
        public static bool SupportsPackageInfoFlags => AtLeast(BuildVersionCodes.Tiramisu);
        public static bool SupportsTypeSafeParcelableExtras => AtLeast(BuildVersionCodes.Tiramisu);
        public static bool SupportsPostNotificationPermission => AtLeast(BuildVersionCodes.Tiramisu);

        /// <summary>
        /// The comparison is inclusive, so the named release itself passes. On an API 30 (R) device
        /// the O through R checks are true, while the S and Tiramisu ones are false.
        /// </summary>
        static bool AtLeast(BuildVersionCodes version)
        {
            return Build.VERSION.SdkInt >= version;
        }

        static bool AtMost(BuildVersionCodes version)
        {
            return Build.VERSION.SdkInt <= version;
        }
    }
}
