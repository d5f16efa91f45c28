/*
 * WebViewClient that hands the URL of each finished page load to the callback given at
 * construction; a null callback is ignored.
 */
using Android.Webkit;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    public class WebViewLoadedCallback : WebViewClient
    {
        private Action<string> onPageFinished;

        public WebViewLoadedCallback(Action<string> onPageFinished)
        {
            this.onPageFinished = onPageFinished;
        }

        public override void OnPageFinished(Android.Webkit.WebView view, string url)
        {
            onPageFinished?.Invoke(url);
        }
    }
}
