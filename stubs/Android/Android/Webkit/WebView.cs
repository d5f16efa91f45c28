// Stand-in for Android.Webkit.WebView and WebViewClient. The host has no browser engine: a web view
// keeps the page it is given and reports the load as finished to its client on the main thread.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public partial class WebView : View
    {
        private WebViewClient client;

        public WebView(Context context)
            : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public string Url { get; private set; }

        public string Data { get; private set; }

        public void SetWebViewClient(WebViewClient value) => client = value;

        public void LoadUrl(string url)
        {
            Url = url;
            Post(() => client?.OnPageFinished(this, url));
        }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            Data = data;
            Url = baseUrl;
            Post(() => client?.OnPageFinished(this, baseUrl));
        }
    }

    public partial class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }
}
