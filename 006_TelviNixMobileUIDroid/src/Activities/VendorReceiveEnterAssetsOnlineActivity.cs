using Android.App;
using Android.Widget;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The vendor receipt's enter-assets step, for one product code: the entered assets (looked up
    /// on the server with the online lookup), with a warning while a required lot number is missing.
    /// </summary>
    [Activity]
    public class VendorReceiveEnterAssetsOnlineActivity : EnterAssetsActivity, IVendorReceiveEnterAssetsOnlineAdapter
    {
        protected override void CreateController() => VendorReceiveEnterAssetsOnlineController.Create(this);

        /// <summary>
        /// Saving and receiving more is offered from the options menu.
        /// </summary>
        public Func<Task> SaveAndAddMore
        {
            set => SetMenuItem(SaveAndAddMoreTitle, value);
        }

        public string WarningMessage
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.enter_assets_prompt).SetTextAndVisibility(value));
        }

        private string SaveAndAddMoreTitle => Resources.GetString(Resource.String.save_and_add_more);
    }
}
