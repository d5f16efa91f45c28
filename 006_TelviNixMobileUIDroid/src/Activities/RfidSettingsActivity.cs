using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The RFID reader: its hardware type, the paired Bluetooth reader where the type has one, and
    /// the tags it reads here as a check, which Clear empties.
    /// </summary>
    [Activity]
    public class RfidSettingsActivity : BaseModalActivity, IRfidSettingsAdapter
    {
        private Action onClearPressed;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.rfid_settings);
            FindViewById<Button>(Resource.Id.rfid_clear).Click += (_, _) => onClearPressed?.Invoke();
            RfidSettingsController.Create(this);
        }

        public string Instructions
        {
            set => FindViewById<TextView>(Resource.Id.rfid_instructions).SetTextAndVisibility(value);
        }

        public ISearchableRowComponentAdapter HardwareTypeRow => FindViewById<SearchableRowComponent>(Resource.Id.rfid_hardware_type);

        public ISearchableRowComponentAdapter PairedDeviceRow => FindViewById<SearchableRowComponent>(Resource.Id.rfid_paired_device);

        public List<string> ScannedTags
        {
            set => RunOnUiThread(() => FindViewById<ListView>(Resource.Id.rfid_scanned_tags).Adapter = new StringAdapter(this, value ?? new List<string>()));
        }

        public Action OnClearPressed
        {
            set => onClearPressed = value;
        }

        public bool PairedDeviceVisible
        {
            set => FindViewById<SearchableRowComponent>(Resource.Id.rfid_paired_device).SetVisibility(value);
        }
    }
}
