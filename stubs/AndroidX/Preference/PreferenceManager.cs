// Stand-in for AndroidX.Preference.PreferenceManager: the app's default shared preferences, stored
// under the package name as on a device.
using Android.Content;

namespace AndroidX.Preference
{
    public partial class PreferenceManager : Java.Lang.Object
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) =>
            context.GetSharedPreferences(context.PackageName + "_preferences", FileCreationMode.Private);
    }
}
