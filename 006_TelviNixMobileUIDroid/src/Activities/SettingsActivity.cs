using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using AlertDialog = Android.App.AlertDialog;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The app's settings (AppSettings): font size, vibration, Wi-Fi for photo uploads, the scan
    /// settings of a signed-in user (preferred scan method, scan check, DataWedge and RFID), the
    /// server environment, which only a signed-out user can change, and the version, whose tenth tap
    /// toggles secret mode. A value is changed by picking it from a list.
    /// </summary>
    [Activity]
    public class SettingsActivity : BaseModalActivity, ISettingsAdapter
    {
        private Action preferredScanMethodClicked;
        private Action fontSizeClicked;
        private Action environmentClicked;
        private Action versionClicked;
        private Action<bool> vibrateClicked;
        private Action<bool> requireWifiForPhotoUploadsClicked;
        private Func<Task> barcodeScanCheckClicked;
        private Func<Task> rfidSettingsClicked;
        private Func<Task> dataWedgeSettingsClicked;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.settings);
            Button(Resource.Id.settings_barcode_scan_check).Text = LocalizableStrings.ViewTitleBarcodeScanCheck;
            Button(Resource.Id.settings_datawedge).Text = LocalizableStrings.ViewTitleDataWedgeSettings;
            Button(Resource.Id.settings_rfid).Text = LocalizableStrings.ViewTitleRfidScanCheck;

            Text(Resource.Id.settings_font_size).Click += (_, _) => fontSizeClicked?.Invoke();
            Text(Resource.Id.settings_preferred_scan_method).Click += (_, _) => preferredScanMethodClicked?.Invoke();
            Text(Resource.Id.settings_environment).Click += (_, _) => environmentClicked?.Invoke();
            Text(Resource.Id.settings_version).Click += (_, _) => versionClicked?.Invoke();
            Check(Resource.Id.settings_vibrate).Click += (_, _) => vibrateClicked?.Invoke(Check(Resource.Id.settings_vibrate).Checked);
            Check(Resource.Id.settings_require_wifi).Click += (_, _) => requireWifiForPhotoUploadsClicked?.Invoke(Check(Resource.Id.settings_require_wifi).Checked);
            Button(Resource.Id.settings_barcode_scan_check).Click += async (_, _) => await barcodeScanCheckClicked.SafeInvokeAsync();
            Button(Resource.Id.settings_datawedge).Click += async (_, _) => await dataWedgeSettingsClicked.SafeInvokeAsync();
            Button(Resource.Id.settings_rfid).Click += async (_, _) => await rfidSettingsClicked.SafeInvokeAsync();

            SettingsController.Create(this);
        }

        private TextView Text(int id) => FindViewById<TextView>(id);

        private Button Button(int id) => FindViewById<Button>(id);

        private CheckBox Check(int id) => FindViewById<CheckBox>(id);

        public string FontSize
        {
            set => Text(Resource.Id.settings_font_size).Text = $"{LocalizableStrings.SettingsFontSize}: {value}";
        }

        public bool VibrateEnabled
        {
            set => Check(Resource.Id.settings_vibrate).Checked = value;
        }

        public bool RequireWifiForPhotoUploads
        {
            set => Check(Resource.Id.settings_require_wifi).Checked = value;
        }

        public string PreferredScanMethod
        {
            set => Text(Resource.Id.settings_preferred_scan_method).Text = $"{LocalizableStrings.SettingsPreferredBarcodeScanMethod}: {value}";
        }

        public string EnvironmentName
        {
            set => Text(Resource.Id.settings_environment).Text = $"{LocalizableStrings.SettingsHostname}: {value}";
        }

        public string Version
        {
            set => Text(Resource.Id.settings_version).Text = $"{LocalizableStrings.Version}: {value}";
        }

        public bool ShowChangeEnvironmentMessage
        {
            set => Text(Resource.Id.settings_change_environment_message).SetTextAndVisibility(value ? LocalizableStrings.ChangeSettingsMessage : null);
        }

        public bool ShowScanSettings
        {
            set => FindViewById<View>(Resource.Id.settings_scan).SetVisibility(value);
        }

        public bool ShowPreferredScanMethod
        {
            set => Text(Resource.Id.settings_preferred_scan_method).SetVisibility(value);
        }

        public bool ShowVibrateEnabled
        {
            set => Check(Resource.Id.settings_vibrate).SetVisibility(value);
        }

        public bool ShowRequireWifiForPhotoUploads
        {
            set => Check(Resource.Id.settings_require_wifi).SetVisibility(value);
        }

        public bool ShowRfidOptions
        {
            set => Button(Resource.Id.settings_rfid).SetVisibility(value);
        }

        public Action PreferredScanMethodClicked
        {
            set => preferredScanMethodClicked = value;
        }

        public Action FontSizeClicked
        {
            set => fontSizeClicked = value;
        }

        public Action<bool> VibrateClicked
        {
            set => vibrateClicked = value;
        }

        public Action<bool> RequireWifiForPhotoUploadsClicked
        {
            set => requireWifiForPhotoUploadsClicked = value;
        }

        public Func<Task> BarcodeScanCheckClicked
        {
            set => barcodeScanCheckClicked = value;
        }

        public Func<Task> RfidSettingsClicked
        {
            set => rfidSettingsClicked = value;
        }

        public Func<Task> DataWedgeSettingsClicked
        {
            set => dataWedgeSettingsClicked = value;
        }

        public Action EnvironmentClicked
        {
            set => environmentClicked = value;
        }

        public Action VersionClicked
        {
            set => versionClicked = value;
        }

        /// <summary>
        /// The options' texts in a list; picking one hands its value on. The pairs come from GetListOptionsFor,
        /// which puts the display name first and the stored value second.
        /// </summary>
        public void ShowListPrompt(string title, (string value, string display)[] options, Action<string> onItemSelected)
        {
            new AlertDialog.Builder(this)
                .SetTitle(title)
                .SetItems(options.Select(o => o.Item1).ToArray(), (_, args) => onItemSelected(options[args.Which].Item2))
                .Show();
        }

        /// <summary>
        /// The screens read the font size as they fill their rows, so the next ones show the new size.
        /// </summary>
        public void FontSizeChanged()
        {
        }
    }
}
