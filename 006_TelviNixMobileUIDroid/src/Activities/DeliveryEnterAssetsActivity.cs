using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The paperless delivery's entry step: the order's lines with what is delivered and taken back,
    /// Scan and Key in below them, and the step's other ways in on the options menu (each shown once
    /// its controller gives it an action).
    /// </summary>
    [Activity]
    public class DeliveryEnterAssetsActivity : BaseOptionsMenuActivity, IDeliveryEnterAssetsAdapter
    {
        private Func<Task> scan;
        private Func<Task> keyIn;
        private Action stopDeliveringTransferAssets;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.delivery_enter_assets);
            SetupActionBar(true);
            FindViewById<Button>(Resource.Id.delivery_enter_assets_scan).Click += async (_, _) => await scan.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.delivery_enter_assets_key_in).Click += async (_, _) => await keyIn.SafeInvokeAsync();
            FindViewById<Button>(Resource.Id.delivery_enter_assets_stop_transfer).Click += (_, _) => stopDeliveringTransferAssets?.Invoke();
            DeliveryEnterAssetsController.Create(this);
        }

        private void SetMenuItem(int title, Action run) => SetMenuItem(title, run == null ? null : () =>
        {
            run();
            return Task.CompletedTask;
        });

        public IDeliveryPodAssetGridComponentAdapter AssetGridComponent => FindViewById<DeliveryPodAssetGridComponent>(Resource.Id.delivery_enter_assets_grid);

        public Func<Task> Scan
        {
            set
            {
                scan = value;
                FindViewById(Resource.Id.delivery_enter_assets_scan).SetVisibility(value != null);
            }
        }

        public Func<Task> KeyIn
        {
            set
            {
                keyIn = value;
                FindViewById(Resource.Id.delivery_enter_assets_key_in).SetVisibility(value != null);
            }
        }

        public Func<Task> AddLineItem { set => SetMenuItem(Resource.String.delivery_enter_assets_add_line_item, value); }

        public Func<Task> AddNote { set => SetMenuItem(Resource.String.delivery_enter_assets_add_note, value); }

        public Func<Task> ViewOrderDetails { set => SetMenuItem(Resource.String.delivery_enter_assets_order_details, value); }

        public Func<Task> AddNewAssetShip { set => SetMenuItem(Resource.String.delivery_enter_assets_add_new_ship, value); }

        public Func<Task> AddNewAssetReturn { set => SetMenuItem(Resource.String.delivery_enter_assets_add_new_return, value); }

        public Func<Task> ReviewAssets { set => SetMenuItem(Resource.String.delivery_enter_assets_review, value); }

        public Func<Task> RegisterComplaintFull { set => SetMenuItem(Resource.String.delivery_enter_assets_complaint_full, value); }

        public Func<Task> RegisterComplaintEmpty { set => SetMenuItem(Resource.String.delivery_enter_assets_complaint_empty, value); }

        public Func<Task> ViewReservedAssets { set => SetMenuItem(Resource.String.delivery_enter_assets_reserved_assets, value); }

        public Func<Task> OpenPhotoGallery { set => SetMenuItem(Resource.String.delivery_enter_assets_photos, value); }

        public Func<Task> ViewPaymentCollectionComments { set => SetMenuItem(Resource.String.enter_payments_comments, value); }

        public Func<Task> PauseDeliveries { set => SetMenuItem(Resource.String.delivery_enter_assets_pause, value); }

        public Action DeliverAllHardGoods { set => SetMenuItem(Resource.String.delivery_enter_assets_deliver_all_hard_goods, value); }

        public bool EnableDeliverAllHardGoods { set => EnableMenuItem(Resource.String.delivery_enter_assets_deliver_all_hard_goods, value); }

        public Action CommonCarrier { set => SetMenuItem(Resource.String.delivery_enter_assets_common_carrier, value); }

        public bool EnableCommonCarrier { set => EnableMenuItem(Resource.String.delivery_enter_assets_common_carrier, value); }

        public Action StopDeliveringTransferAssets { set => stopDeliveringTransferAssets = value; }

        public bool ShowTransferringAssetsAlert { set => FindViewById(Resource.Id.delivery_enter_assets_transferring).SetVisibility(value); }

        public string LastAddedAssetIdentifier { set => FindViewById<TextView>(Resource.Id.delivery_enter_assets_last_added).SetTextAndVisibility(value); }

        public string WarningMessage { set => FindViewById<TextView>(Resource.Id.delivery_enter_assets_warning).SetTextAndVisibility(value); }
    }
}
