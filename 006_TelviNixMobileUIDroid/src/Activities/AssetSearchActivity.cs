using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Looks an asset up on the server by a scanned or keyed-in barcode or serial number
    /// (AssetSearch): what was found, with its history, notes, container items and parent container.
    /// </summary>
    [Activity]
    public class AssetSearchActivity : BaseActionActivity, IAssetSearchAdapter
    {
        private Func<Task> scan;
        private Func<Task> keyIn;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.asset_search);
            SetupActionBar(true);
            FindViewById<Button>(Resource.Id.asset_search_scan).Click += async (_, _) => await scan.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.asset_search_key_in).Click += async (_, _) => await keyIn.SafeInvokeAsync();
            AssetSearchController.Create(this);
        }

        public Func<Task> Scan
        {
            set => scan = value;
        }

        public Func<Task> KeyIn
        {
            set => keyIn = value;
        }

        public IAssetSearchComponentAdapter AssetSearchComponent => FindViewById<AssetSearchComponent>(Resource.Id.asset_search_results);
    }
}
