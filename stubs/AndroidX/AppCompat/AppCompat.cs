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
    /// The bar at the top of the screen, with its title; the host draws no bar.
    /// </summary>
    public partial class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
        }
    }

    public partial class AppCompatDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
    }
}
