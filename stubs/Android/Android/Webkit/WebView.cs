// Stand-in for Android.Webkit.WebView and WebViewClient, the callbacks of a web view. The host has no
// browser engine, so it loads no page.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public partial class WebView : View
    {
        public WebView(Context context)
            : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public void SetWebViewClient(WebViewClient client)
        {
        }

        /// <summary>
        /// Loads the page that the URL answers to the posted data; the host loads none.
        /// </summary>
        public void PostUrl(string url, byte[] postData)
        {
        }
    }

    public partial class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }
}
