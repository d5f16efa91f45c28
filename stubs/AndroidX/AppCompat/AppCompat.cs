// Stand-in for AndroidX.AppCompat.App: AppCompatActivity with its action bar, and AppCompatDialogFragment.
using Android.Content;

namespace AndroidX.AppCompat.App
{
    public partial class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        private ActionBar actionBar;

        public ActionBar SupportActionBar => actionBar ??= new ActionBar(this);
    }

    /// <summary>
    /// The bar at the top of the screen, with its title (the activity's); the host draws no bar.
    /// </summary>
    public partial class ActionBar : Java.Lang.Object
    {
        private readonly Android.App.Activity activity;

        internal ActionBar(Android.App.Activity activity)
        {
            this.activity = activity;
        }

        public string Title
        {
            get => activity.Title;
            set => activity.Title = value;
        }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
        }
    }

    public partial class AppCompatDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
    }
}
