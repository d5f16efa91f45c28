using Android.App;
using Color = Android.Graphics.Color;
using Android.Widget;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Scans assets with the camera (ScanAssets, ScanAsset, ScanSelection): the count entered, the
    /// last asset, key-in, and Done (or Cancel for a single asset) with the entered items.
    /// </summary>
    [Activity]
    public class ScanAssetsActivity : BaseBarcodeScannerActivity, IScanAssetsAdapter
    {
        private Func<Task> keyIn;

        protected AssetsEntryOptions Options => GetOptions<AssetsEntryOptions>() ?? new AssetsEntryOptions();

        /// <summary>
        /// The items entered before this screen opened.
        /// </summary>
        protected List<IEnteredItem> EnteredItems => (Navigation.Data as IEnumerable<IEnteredItem>)?.ToList();

        protected override void CreateController()
        {
            FindViewById<Button>(Resource.Id.scan_key_in).Click += async (_, _) => await (keyIn?.Invoke() ?? Task.CompletedTask);
            ScanAssetsController.Create(this, EnteredItems, Options);
        }

        public string AssetCount
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.scan_count).SetTextAndVisibility(value));
        }

        public string LastAddedAssetInfo
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.scan_last_value).SetTextAndVisibility(value));
        }

        public bool CanShowAssetDetails { get; set; }

        public bool AllowKeyIn
        {
            set => RunOnUiThread(() => FindViewById<Button>(Resource.Id.scan_key_in).SetVisibility(value));
        }

        public Func<Task> KeyIn
        {
            set => keyIn = value;
        }

        public DirectionColor LastAssetColor
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.scan_last_value)
                .SetTextColor(value == DirectionColor.Ship ? Color.DarkGreen : Resource.Color.colorAccent.ToAndroidColor(this)));
        }
    }

    /// <summary>
    /// The simple scan screen (SimpleScanAssets): scanning only, without key-in.
    /// </summary>
    [Activity]
    public class SimpleScanAssetsActivity : ScanAssetsActivity
    {
        protected override void CreateController()
        {
            SimpleScanAssetsController.Create(this, EnteredItems, Options);
        }
    }
}
