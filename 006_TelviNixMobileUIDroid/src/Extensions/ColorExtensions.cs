using Android.App;
using Android.Content;
using AndroidX.Core.Content;
using Color = Android.Graphics.Color;

namespace TelviNix.Mobile.UI.Droid.Extensions
{
    public static class ColorExtensions
    {
        /// <summary>
        /// The colour that a colour resource id names, from the application's resources.
        /// </summary>
        public static Color ToAndroidColor(this int colorResourceId)
        {
            return colorResourceId.ToAndroidColor(Application.Context);
        }

        public static Color ToAndroidColor(this int colorResourceId, Context context)
        {
            return new Color(ContextCompat.GetColor(context, colorResourceId));
        }
    }
}
