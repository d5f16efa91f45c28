// Stand-in for the apps that come with the device and take the app's VIEW intents: a browser for web
// addresses (http, https) and a viewer for images. Each opens as a screen of its own over the app
// (the app's screen stops; back returns to it) and shows what it was given, as "browser: <address>"
// or "image viewer: <uri>". They are not the app's screens: the app's lifecycle callbacks hear nothing
// of them.
using Android.Content;
using Android.OS;
using Android.Widget;

namespace Android.App
{
    public abstract partial class DeviceAppActivity : Activity
    {
        /// <summary>
        /// The device's app that takes the intent, or null when none does.
        /// </summary>
        internal static Type For(Intent intent)
        {
            if (intent.Action != Intent.ActionView)
            {
                return null;
            }

            if (intent.Type?.StartsWith("image/", StringComparison.OrdinalIgnoreCase) == true)
            {
                return typeof(ImageViewer);
            }

            return System.Uri.TryCreate(intent.Data?.ToString(), UriKind.Absolute, out var address) && address.Scheme is "http" or "https"
                ? typeof(Browser)
                : null;
        }

        protected abstract string Label { get; }

        protected override void OnCreate(Bundle savedInstanceState) =>
            SetContentView(new TextView(this) { Text = Label + ": " + Intent.Data });
    }

    public sealed partial class Browser : DeviceAppActivity
    {
        protected override string Label => "browser";
    }

    public sealed partial class ImageViewer : DeviceAppActivity
    {
        protected override string Label => "image viewer";
    }
}
