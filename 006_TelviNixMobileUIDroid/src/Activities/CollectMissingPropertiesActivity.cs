using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.DynamicForms;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Infrastructure;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The properties that an asset lacks (the missing properties secondary workflow of maintenance): their form
    /// fields, and the serial number when it is among them.
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class CollectMissingPropertiesActivity : BaseSecondaryWorkflowActivity, ICollectMissingPropertiesAdapter
    {
        private DynamicFormComponent dynamicFormComponent;
        private Func<Task> scanSerialNumber;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.collect_missing_properties);
            SerialText.Hint = LocalizableStrings.LabelSerialNumber;
            FindViewById<ImageView>(Resource.Id.collect_missing_serial_scan).Click += async (_, _) => await scanSerialNumber.SafeInvokeAsync();
            dynamicFormComponent = new DynamicFormComponent(this, VoiceEnabledControlMap);
            CollectMissingPropertiesController.Create(this, NavigationData.For(Intent).GetOptions<CollectMissingPropertiesOptions>());
        }

        private EditText SerialText => FindViewById<EditText>(Resource.Id.collect_missing_serial_value);

        public IDynamicFormComponentAdapter DynamicFormComponent => dynamicFormComponent;

        public bool CollectSerialNumber { set => FindViewById(Resource.Id.collect_missing_serial).SetVisibility(value); }

        public Input<string> SerialNumber { set => BindInput(SerialText, value); }

        public Func<Task> ScanSerialNumber { set => scanSerialNumber = value; }

        public Func<string, Task> OnSimulatedScan { get; set; }
    }
}
