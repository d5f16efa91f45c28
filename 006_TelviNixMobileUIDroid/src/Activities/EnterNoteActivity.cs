using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// A note on the record (EnterNote): Done returns the note, back leaves it as it was.
    /// </summary>
    [Activity]
    public class EnterNoteActivity : BaseModalActivity, IEnterNotesAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.enter_note);
            EnterNotesController.Create(this, Navigation.GetData<string>());
        }

        public Input<string> Note
        {
            set => BindInput(FindViewById<EditText>(Resource.Id.enter_note_value), value);
        }
    }
}
