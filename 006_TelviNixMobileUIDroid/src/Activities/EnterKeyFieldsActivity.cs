using Android.App;
using Android.OS;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The serial number and key fields of a new asset of a key-field action (EnterKeyFields).
    /// </summary>
    [Activity]
    public class EnterKeyFieldsActivity : BaseActionActivity, IEnterKeyFieldsAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.enter_key_fields);
            SetupActionBar(true);
            EnterKeyFieldsController.Create(this);
        }

        private EnterKeyFieldsComponent Component => FindViewById<EnterKeyFieldsComponent>(Resource.Id.enter_key_fields);

        public IEnterKeyFieldsComponentAdapter EnterKeyFieldsComponent => Component;

        public string WarningMessage
        {
            get => Component.WarningMessage;
            set => Component.WarningMessage = value;
        }
    }

    /// <summary>
    /// The key fields of an asset keyed in by them (ManualAssetEntryEnterKeyFields).
    /// </summary>
    [Activity]
    public class ManualAssetEntryEnterKeyFieldsActivity : BaseSecondaryWorkflowActivity, IManualAssetEntryEnterKeyFieldsAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.enter_key_fields);
            FindViewById(Resource.Id.bottomActionBar).SetVisibility(false);
            ManualAssetEntryEnterKeyFieldsController.Create(this);
        }

        private EnterKeyFieldsComponent Component => FindViewById<EnterKeyFieldsComponent>(Resource.Id.enter_key_fields);

        public IEnterKeyFieldsComponentAdapter EnterKeyFieldsComponent => Component;

        public string WarningMessage
        {
            get => Component.WarningMessage;
            set => Component.WarningMessage = value;
        }
    }
}
