// Stand-in for AndroidX.AppCompat.App: AppCompatActivity with its action bar, and AppCompatDialogFragment.
using Android.Content;

namespace AndroidX.AppCompat.App
{
    public partial class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        private ActionBar actionBar;

        public ActionBar SupportActionBar => actionBar ??= new ActionBar();
    }

    /// <summary>
    /// The bar at the top of the screen: its title and whether it shows the up (back) arrow.
    /// </summary>
    public partial class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }

        public string Subtitle { get; set; }

        public bool IsShowing { get; private set; } = true;

        public bool DisplayHomeAsUpEnabled { get; private set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => DisplayHomeAsUpEnabled = showHomeAsUp;

        public void Show() => IsShowing = true;

        public void Hide() => IsShowing = false;
    }

    public partial class AppCompatDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
    }
}
