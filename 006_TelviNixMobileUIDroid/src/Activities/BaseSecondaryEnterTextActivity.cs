using Android.OS;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// A secondary workflow screen that asks for one text: a label and a field bound to TextInput.
    /// </summary>
    public abstract class BaseSecondaryEnterTextActivity : BaseSecondaryWorkflowActivity, IBaseSecondaryEnterTextAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.secondary_enter_text);
        }

        public string TextLabel
        {
            set => FindViewById<TextView>(Resource.Id.enter_text_label).Text = value;
        }

        public Input<string> TextInput
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.enter_text_value), value);
        }
    }
}
