using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The DataWedge intent that delivers the device scanner's scans: its action, category and the
    /// extra that holds the scanned data. Done keeps them.
    /// </summary>
    [Activity]
    public class DataWedgeSettingsActivity : BaseModalActivity, IDataWedgeSettingsAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.datawedge_settings);
            DataWedgeSettingsController.Create(this);
        }

        public Input<string> IntentNameInput
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.datawedge_intent_name), value);
        }

        public Input<string> IntentCategoryInput
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.datawedge_intent_category), value);
        }

        public Input<string> IntentDataKeyInput
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.datawedge_intent_data_key), value);
        }
    }
}
