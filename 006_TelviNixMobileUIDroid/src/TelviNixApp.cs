/*
 * Starts the Android app process. OnCreate builds the dependency container, runs shared setup,
 * hooks certificate validation, resolves the platform services it keeps, and then subscribes to
 * process-wide lifecycle events. Foreground and background changes start and stop network
 * monitoring, and each network change is passed to the current activity on the UI thread. Static
 * helpers play sounds and start or stop an ANR watchdog. RegisterIocModules must run before any
 * IoC.Resolve call.
 */
#region

using System;
using Android.App;
using Android.Runtime;
using AndroidX.Lifecycle;
using Java.Interop;
using TelviNix.Mobile.Api;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Core.Services.VoiceEntry;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Devices;
using TelviNix.Mobile.Infrastructure.Graphics;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using TelviNix.Mobile.UI.Droid.Infrastructure.Graphics;
using TelviNix.Mobile.UI.Droid.Infrastructure.VoiceEntry;
using TelviNix.Mobile.UI.Droid.Services;
using IPreferencesManager = TelviNix.Mobile.Infrastructure.Interfaces.IPreferencesManager;

#endregion

namespace TelviNix.Mobile.UI.Droid
{
    /// <summary>
    /// Marks this class as the process's Application subclass in the generated Android manifest, so
    /// Android creates it before any activity.
    /// </summary>
    [Application]
    public class TelviNixApp : Application, ILifecycleObserver
    {
        /// <summary>
        /// Static so PlaySound can reach it without an instance; it stays null until OnCreate
        /// resolves it.
        /// </summary>
        private static AndroidSoundManager soundManager;
        /// <summary>
        /// A non-null value means the watchdog has been started; StartANRLogging and StopANRLogging
        /// read and reset this field.
        /// </summary>
        private static Xamarin.ANRWatchDog.ANRWatchDog anrWatchDog;
        private ILogger logger;
        private IPreferencesManager preferencesManager;
        private INetworkStatusMonitor networkStatusMonitor;

        /// <summary>
        /// The runtime uses this handle constructor to create the managed object for the Java-side
        /// application instance.
        /// </summary>
        public TelviNixApp(nint handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public override void OnCreate()
        {
            // PLATFORM INDEPENDENT 
            RegisterIocModules();
            // Runs after RegisterIocModules, so the container already holds the Android
            // registrations when this runs.
            Dependencies.Init();
            ApiConfig.Configure();
            this.ConfigureCertValidation();

            // PLATFORM SPECIFIC
            base.OnCreate();

            // These fields are resolved only after the container is populated; the lifecycle and
            // network callbacks below depend on them being set.
            soundManager = IoC.Resolve<AndroidSoundManager>();
            this.networkStatusMonitor = IoC.Resolve<INetworkStatusMonitor>();
            this.logger = IoC.Resolve<ILogger>();
            this.preferencesManager = IoC.Resolve<IPreferencesManager>();

            // Lets Platform.CurrentActivity track the visible activity, which
            // OnNetworkStatusChange relies on.
            Microsoft.Maui.ApplicationModel.Platform.Init(this);
            // Observes the whole process rather than one activity, so the OnStart and OnStop
            // handlers fire only when the app as a whole changes visibility.
            ProcessLifecycleOwner.Get().Lifecycle.AddObserver(this);

            // Each status change calls OnNetworkStatusChange; monitoring is stopped again in
            // OnAppBackgrounded.
            this.networkStatusMonitor.StartMonitoringNetwork(this.OnNetworkStatusChange);

            Linker.KeepCalendars();
        }

        /// <summary>
        /// Export makes the method visible to Java, so the lifecycle attribute can route the
        /// process OnStop event to it.
        /// </summary>
        [Export]
        [Lifecycle.Event.OnStop]
        public void OnAppBackgrounded()
        {
            this.logger.Verbose("Application sent to the background");

            // Only the TrovanLID710 scanner type drops its Bluetooth LE connection when the app
            // goes to the background.
            if (this.preferencesManager.RfidHardwareScannerType == RfidHardwareScannerType.TrovanLID710)
            {
                IoC.Resolve<IBluetoothLeProvider>().DisconnectFromCurrentDevice();
            }

            // Monitoring pauses while the app is in the background and restarts in
            // OnAppForegrounded.
            this.networkStatusMonitor.StopMonitoringNetwork();
        }

        [Export]
        [Lifecycle.Event.OnStart]
        public void OnAppForegrounded()
        {
            this.logger.Verbose("Application came into the foreground");
            this.networkStatusMonitor.StartMonitoringNetwork(this.OnNetworkStatusChange);
        }

        private void OnNetworkStatusChange()
        {
            // This can be null or a non-BaseActivity; in that case the status change is dropped.
            var currentActivity = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;

            // The handler receives IsOnline as read at the moment the UI-thread callback runs.
            if (currentActivity is BaseActivity activity)
            {
                // Need to perform UI updates on UI thread
                activity?.RunOnUiThread(async () => await activity.OnNetworkStatusChange(this.networkStatusMonitor.IsOnline));
            }
        }

        /// <summary>
        /// Calling this before OnCreate does nothing, because soundManager is still null.
        /// </summary>
        public static void PlaySound(Sound sound)
        {
            soundManager?.Play(sound);
        }

        public static void StartANRLogging()
        {
            try
            {
                // Repeated calls do not create a second watchdog.
                if (anrWatchDog != null)
                {
                    return; // Already started!
                }


                anrWatchDog = new Xamarin.ANRWatchDog.ANRWatchDog();
                // The listener is attached before Start, so hangs detected from the first check
                // onward are reported.
                anrWatchDog.SetANRListener(new AndroidANRWatchdogListener());
                anrWatchDog.Start();
            }
            catch (Exception ex)
            {
                //Exception from ANR watchdog itself
                IoC.Resolve<ILogger>()?.Error("Error starting ANR watchdog", ex);
            }
        }

        public static void StopANRLogging()
        {
            try
            {
                // Stopping without a prior start is a no-op.
                if (anrWatchDog == null)
                {
                    return;
                }

                // ANR watchdog manual stop
                if (anrWatchDog.IsAlive)
                {
                    // Interrupts the watchdog thread and clears the field, so a later
                    // StartANRLogging call can create a new one.
                    anrWatchDog.Interrupt();
                    anrWatchDog = null;
                }
            }
            catch (Exception ex)
            {
                //Exception from ANR watchdog itself
                IoC.Resolve<ILogger>()?.Error("Error stopping ANR watchdog", ex);
            }
        }

        private void ConfigureCertValidation()
        {
            // Adds to a process-wide callback, so it affects every request that uses
            // ServicePointManager; OnCreate calls it once.
            System.Net.ServicePointManager.ServerCertificateValidationCallback +=
                CertificateValidation.ServerCertificateValidationCallback;
        }

        /// <summary>
        /// Registers platform implementations into a new container. RegisterSharedDependencies runs
        /// last, after the Android registrations.
        /// </summary>
        private static void RegisterIocModules()
        {
            // Initialise platform specific DI container
            IoC.Initialize(new IoCImplementation());

            // Dependencies that are singletons can be set up in the 
            // Android app itself.
            IoC.RegisterSingleton<IBarcodeScanner, AndroidBarcodeScanner>();
            // Singleton registrations, such as the Bluetooth provider, preferences and network
            // monitor, are shared by every resolver. For example, OnAppBackgrounded disconnects
            // the same Bluetooth provider that other code connected.
            IoC.RegisterSingleton<IBluetoothLeProvider, AndroidBluetoothLeProvider>();
            IoC.RegisterSingleton<IDpyIntentService, AndroidDpyIntentService>();
            IoC.RegisterSingleton<INavigationProvider, AndroidNavigationProvider>();
            IoC.RegisterSingleton<IDatabaseManager, DatabaseManager>();
            IoC.RegisterSingleton<IPreferencesManager, AndroidPreferencesManager>();
            IoC.RegisterSingleton<TermLookupRepository>();
            IoC.RegisterSingleton<IVibrationProvider, AndroidVibrationProvider>();
            IoC.RegisterSingleton<IDeviceLocationInfo, DeviceLocationInfo>();
            IoC.RegisterSingleton<INetworkStatusMonitor, AndroidNetworkStatusMonitor>();
            IoC.RegisterSingleton<IAppAssetReader, AndroidAppAssetReader>();
            IoC.RegisterSingleton<ISpeechToTextServiceFactory, AndroidSpeechToTextServiceFactory>();
            
            // The registrations that follow use RegisterMultiInstance instead of the singleton
            // call, including the ILogger resolved in OnCreate and in the static catch blocks.
            IoC.RegisterMultiInstance<INetworkStatusProvider, AndroidNetworkStatusProvider>();
            IoC.RegisterMultiInstance<IPropertiesReader, AndroidPropertiesReader>();
            IoC.RegisterMultiInstance<ICapabilities, AndroidCapabilities>();
            IoC.RegisterMultiInstance<IPersistence, AndroidPersistence>();
            IoC.RegisterMultiInstance<ILogger, AndroidLogger>();
            IoC.RegisterMultiInstance<IFileSystem, AndroidFileSystem>();
            IoC.RegisterMultiInstance<IPushNotificationRegistrationService, AndroidPushNotificationRegistrationService>();
            IoC.RegisterMultiInstance<IScheduler, AndroidScheduler>();
            IoC.RegisterMultiInstance<ILocalNotificationProvider, AndroidLocalNotificationProvider>();
            IoC.RegisterMultiInstance<IWorkflowRepository, AndroidWorkflowRepository>();
            IoC.RegisterMultiInstance<IAppUpdateChecker, AndroidAppUpdateChecker>();
            IoC.RegisterMultiInstance<IGeolocationServiceFactory, GeolocationServiceFactory>();
            IoC.RegisterMultiInstance<IEventTracker, AndroidEventTrackerSentry>();
            IoC.RegisterMultiInstance<IPrintBitmapFactory, AndroidPrintBitmapFactory>();
            IoC.RegisterMultiInstance<IPermissionService, AndroidPermissionService>();
            IoC.RegisterMultiInstance<INewAssetValidator, NewAssetValidator>();
            IoC.RegisterMultiInstance<IAssetsSearchService, AssetsSearchService>();
            IoC.RegisterMultiInstance<IBitmapService, AndroidBitmapService>();
            IoC.RegisterMultiInstance<IAuthClient, AuthClient>();

            // And register shared dependencies
            IoC.RegisterSharedDependencies();
        }
    }
}
