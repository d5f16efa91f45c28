using Android.OS;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// An action screen built around one searchable list; voice entry, when enabled, runs through the
    /// voice entry panel of the screen's layout.
    /// </summary>
    public abstract class BaseSearchableListActivity : BaseActionActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetupActionBar(true);
        }
    }
}
