// Stand-in for the Android part of MAUI Essentials' Platform class (Init, CurrentActivity, AppContext),
// which the net10.0 Microsoft.Maui.Essentials package lacks; it reads them from the Android host, and
// Init installs the host's SecureStorage (AppDataSecureStorage), display (AndroidDeviceDisplay), device (AndroidDeviceInfo) and camera (AndroidMediaPicker).
// The extension sits in the global namespace, so that calls written with the full name
// (Microsoft.Maui.ApplicationModel.Platform.Init) find it without a using.
using System.Reflection;
using Android.App;
using Android.Content;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;

    public static partial class PlatformAndroidExtensions
    {
        extension(Platform)
        {
            /// <summary>
            /// The activity on top of the app's back stack, or null when none is shown.
            /// </summary>
            public static Activity CurrentActivity => ActivityThread.CurrentActivity;

            public static Context AppContext => Application.Context;

            /// <summary>
            /// Ties Essentials to the app; the host already knows the bound application. SecureStorage
            /// gets the host's storage through its SetDefault, which the package keeps internal.
            /// </summary>
            public static void Init(Application application)
            {
                if (application != ActivityThread.Application)
                {
                    throw new ArgumentException("Platform.Init expects the running application", nameof(application));
                }

                typeof(SecureStorage).GetMethod("SetDefault", BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { new AppDataSecureStorage() });
                typeof(DeviceDisplay).GetMethod("SetCurrent", BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { new AndroidDeviceDisplay() });
                typeof(DeviceInfo).GetMethod("SetCurrent", BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { new AndroidDeviceInfo() });
                typeof(MediaPicker).GetMethod("SetDefault", BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { new AndroidMediaPicker() });
            }
        }
    }
