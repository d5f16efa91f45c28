using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Infrastructure;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The preview of a label: the label's ZPL is posted to the label viewer's page, which the web
    /// view shows; until the page has loaded the screen says so. Done closes it.
    /// </summary>
    [Activity]
    public class ViewZplActivity : BaseModalActivity, IViewZplAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.view_zpl);
            FindViewById<TextView>(Resource.Id.view_zpl_loading).Text = LocalizableStrings.PleaseWait;
            Preview.SetWebViewClient(new WebViewLoadedCallback(_ => FindViewById(Resource.Id.view_zpl_loading).SetVisibility(false)));
            ViewZplController.Create(this, GetOptions<ViewZplOptions>());
        }

        private WebView Preview => FindViewById<WebView>(Resource.Id.view_zpl_preview);

        public string Instructions
        {
            set => FindViewById<TextView>(Resource.Id.view_zpl_instructions).SetTextAndVisibility(value);
        }

        public void PostUrl(string url, byte[] data) => Preview.PostUrl(url, data);
    }
}
