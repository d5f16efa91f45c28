/*
 * Drives a settings modal. InitializeAsync copies current preference values into the adapter,
 * decides which rows are visible from the session, device capabilities, installed databases and
 * device config, and wires the click handlers. Each handler records an analytics event, writes the
 * chosen value through the preferences manager and pushes the refreshed display value back to the
 * adapter. Authenticated users get barcode scan check, DataWedge and RFID entries, while users
 * without a valid session get the environment picker instead. Ten taps on the version toggle a
 * hidden mode that adds extra hostnames and two debug menu entries.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Controllers
{
	public class SettingsController : BaseModalController<ISettingsAdapter, SettingsController>
	{
		readonly IPreferencesManager preferencesManager;
		readonly ICapabilities capabilities;
		readonly IPropertiesReader propertiesReader;
		readonly INavigationProvider navigationProvider;
		readonly IEventTracker eventTracker;
		readonly IDeviceConfigManager deviceConfigManager;
		readonly IDatabaseManager databaseManager;
		/// <summary>
		/// Counts taps on the version row since the last toggle and is reset to zero on the tenth
		/// tap.
		/// </summary>
		int versionClicks;
		/// <summary>
		/// Keeps PreferredScanMethodClicked from being assigned to the adapter more than once,
		/// because ConfigureScanSettings runs again each time a scan-related modal closes.
		/// </summary>
		bool hasSetPreferredScanMethodClicked;

		public SettingsController (ISettingsAdapter adapter) : base (adapter)
		{
			preferencesManager = IoC.Resolve<IPreferencesManager> ();
			capabilities = IoC.Resolve<ICapabilities> ();
			propertiesReader = IoC.Resolve<IPropertiesReader> ();
			navigationProvider = IoC.Resolve<INavigationProvider> ();
			eventTracker = IoC.Resolve<IEventTracker> ();
			deviceConfigManager = IoC.Resolve<IDeviceConfigManager> ();
			databaseManager = IoC.Resolve<IDatabaseManager> ();
		}

		protected override async Task InitializeAsync ()
		{
			await base.InitializeAsync ();

			Adapter.ViewTitle = LocalizableStrings.ViewTitleSettings;
			Adapter.Done = Done;
			Adapter.FontSize = preferencesManager.FontSizeDisplay;
			Adapter.VibrateEnabled = preferencesManager.VibrationEnabled;
			Adapter.RequireWifiForPhotoUploads = preferencesManager.RequireWifiForPhotoUploads;
			Adapter.PreferredScanMethod = preferencesManager.PreferredScanMethodDisplay;
			Adapter.EnvironmentName = preferencesManager.EnvironmentDisplay;
			Adapter.Version = preferencesManager.AppVersion;
			// Authentication is read once here, and the handler set below follows the same check,
			// so a session that changes while the modal is open does not rewire the handlers.
			Adapter.ShowChangeEnvironmentMessage = UserIsAuthenticated;
			Adapter.ShowVibrateEnabled = capabilities.CanVibrate;
			Adapter.ShowRequireWifiForPhotoUploads = databaseManager.DatabasesInstalled && deviceConfigManager.Current.PhotoCaptureEnabled;
			Adapter.ShowRfidOptions = databaseManager.DatabasesInstalled && deviceConfigManager.Current.EnableRfidScanningOnTAMobile7;
			ConfigureScanSettings ();
			Adapter.FontSizeClicked = FontSizeClicked;
			Adapter.VibrateClicked = VibrateClicked;
			Adapter.RequireWifiForPhotoUploadsClicked = RequireWifiForPhotoUploadsClicked;
			Adapter.VersionClicked = VersionClicked;

			if (UserIsAuthenticated) {
				Adapter.BarcodeScanCheckClicked = BarcodeScanCheckClicked;
				Adapter.DataWedgeSettingsClicked = DataWedgeSettingsClicked;
				Adapter.RfidSettingsClicked = RfidSettingsClicked;
			} else {
				Adapter.EnvironmentClicked = EnvironmentClicked;
			}
		}
		
		void Done ()
		{
			Adapter.CancelAndDismiss ();
		}

		void PreferredScanMethodClicked ()
		{
			Adapter.ShowListPrompt (LocalizableStrings.SettingsPreferredBarcodeScanMethod, 
				preferencesManager.GetListOptionsFor (PreferredScanMethods.All), s => { 
					eventTracker.TrackEvent ("Preferred Scan Method Changed", "Preferred Scan Method ", s);
					preferencesManager.PreferredScanMethod = s;
					Adapter.PreferredScanMethod = preferencesManager.PreferredScanMethodDisplay;
			});
		}

		/// <summary>
		/// A null session counts as not authenticated instead of throwing.
		/// </summary>
		bool UserIsAuthenticated => preferencesManager.AuthenticationSession != null && preferencesManager.AuthenticationSession.IsValid;

		void ConfigureScanSettings ()
		{
			// The preferred scan method row needs both a valid session and a hardware barcode
			// scanner.
			var validatedUserWithBarcodeScanner = UserIsAuthenticated && preferencesManager.HasBarcodeHardwareScanner;
			Adapter.ShowScanSettings = UserIsAuthenticated;
			Adapter.ShowPreferredScanMethod = validatedUserWithBarcodeScanner;
			// Once assigned, the handler stays in place even if these conditions later turn false;
			// only ShowPreferredScanMethod then hides the row.
			if (validatedUserWithBarcodeScanner && !hasSetPreferredScanMethodClicked) {
				Adapter.PreferredScanMethodClicked = PreferredScanMethodClicked;
				hasSetPreferredScanMethodClicked = true;
			}
			Adapter.PreferredScanMethod = preferencesManager.PreferredScanMethodDisplay;
		}

		void FontSizeClicked ()
		{
			Adapter.ShowListPrompt (LocalizableStrings.SettingsFontSize, 
				preferencesManager.GetListOptionsFor (FontSizes.AllSizes), s => { 
					eventTracker.TrackEvent ("Font Size Changed", "Font Size", s);
					preferencesManager.FontSize = s;
					Adapter.FontSize = preferencesManager.FontSizeDisplay;
					// Called after Adapter.FontSize is set, so the adapter already holds the new
					// display value when it is notified.
					Adapter.FontSizeChanged ();
				});
		}

		void VibrateClicked (bool isChecked)
		{
			eventTracker.TrackEvent ("Vibration Changed", "Enabled", isChecked.ToString ());
			// The save task is discarded, so the handler returns at once and a failed save is not
			// observed here.
			_ = preferencesManager.SetVibrationEnabledAsync (isChecked);
		}

		void RequireWifiForPhotoUploadsClicked (bool isChecked)
		{
			eventTracker.TrackEvent ("Require Wifi for Photo Uploads Changed", "Enabled", isChecked.ToString ());
			_ = preferencesManager.SetRequireWifiForPhotoUploadsAsync (isChecked);
		}

		async Task BarcodeScanCheckClicked ()
		{
			await navigationProvider.ShowModalAsync (Adapter, MobileViews.BarcodeScanCheck);
			// Scan rows are re-evaluated after the modal closes, so a change to
			// HasBarcodeHardwareScanner made meanwhile shows or hides the preferred scan method
			// row.
			ConfigureScanSettings ();
		}

		async Task RfidSettingsClicked ()
		{
			await navigationProvider.ShowModalAsync (Adapter, MobileViews.RfidSettings);
			ConfigureScanSettings ();
		}

		async Task DataWedgeSettingsClicked ()
		{
			await navigationProvider.ShowModalAsync (Adapter, MobileViews.DataWedgeSettings);
		}

		void EnvironmentClicked ()
		{
			var hostnames = propertiesReader.Hostnames;
			if (preferencesManager.SecretModeEnabled) {
				// Secret hostnames are appended only in secret mode, and entries without a value
				// are skipped; for example, 2 public hostnames plus 3 secret ones, one of them
				// empty, give 4 options.
				hostnames = hostnames.Concat (propertiesReader.SecretHostnames.Where (hostname => hostname.HasValue ())).ToArray ();
			}

			Adapter.ShowListPrompt (LocalizableStrings.SettingsHostname, 
				preferencesManager.GetListOptionsFor (hostnames),
				s => { 
					eventTracker.TrackEvent ("Environment Changed", "Environment", s);
					preferencesManager.Hostname = s;
					Adapter.EnvironmentName = preferencesManager.EnvironmentDisplay;
				});
		}

		void VersionClicked ()
		{
			versionClicks++;
			// With the reset below, the count cycles from 1 to 10, so every tenth tap toggles the
			// mode; 20 taps toggle it twice and leave it as it was.
			if (versionClicks == 10) {
				var secretModeEnabled = !preferencesManager.SecretModeEnabled;
				eventTracker.TrackEvent (secretModeEnabled ? "Secret Mode Enabled" : "Secret Mode Disabled");
				Adapter.ShowToast (secretModeEnabled ? "Secret mode enabled" : "Secret mode disabled");
				// The toast and the event are shown before the unawaited save finishes.
				_ = preferencesManager.SetSecretModeEnabledAsync (secretModeEnabled);
				versionClicks = 0;
			}
		}

		protected override Dictionary<DebugMenuOption, string> GetDebugMenuOptions ()
		{
			// If the base class returns null, an empty dictionary is used instead, and the
			// secret-mode entries are added to it.
			var options = base.GetDebugMenuOptions () ?? new Dictionary<DebugMenuOption, string> ();
			if (preferencesManager.SecretModeEnabled) {
				options.Add (DebugMenuOption.CommitLog, "Commit log");
				options.Add (DebugMenuOption.ShowPushNotificationInstallationId, "Show Push Notification Installation ID");
			}
			return options;
		}

		protected override async Task DebugMenuItemSelected (DebugMenuOption option)
		{
			// Options this class does not handle fall through to the base implementation.
			switch (option) {
			case DebugMenuOption.CommitLog:
				await navigationProvider.ShowModalAsync (Adapter, MobileViews.CommitLog);
				break;
			case DebugMenuOption.ShowPushNotificationInstallationId:
				await ShowPushNotificationInstallationId ();
				break;
			default:
				await base.DebugMenuItemSelected (option);
				break;
			}
		}

		async Task ShowPushNotificationInstallationId ()
		{
			// The push service is resolved only when this option is chosen, not in the
			// constructor; the ID is then shown through the error message dialog.
			var pushService = IoC.Resolve<IPushNotificationRegistrationService> ();
			await Adapter.ShowErrorMessageAsync (pushService.InstallationId, "Push Notification Installation ID");
		}
	}
}
