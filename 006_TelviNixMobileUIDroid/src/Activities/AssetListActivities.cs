using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// An asset's history, newest first as the server sends it (AssetHistory); Done closes it.
    /// </summary>
    [Activity]
    public class AssetHistoryActivity : BaseModalActivity, IAssetHistoryAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.modal_list);
            AssetHistoryController.Create(this, GetOptions<AssetHistoryOptions>());
        }

        public List<AssetHistoryItemViewModel> Data
        {
            set => RunOnUiThread(() => FindViewById<ListView>(Resource.Id.modal_list_items).Adapter = new HistoryAdapter(this, value));
        }

        public string WarningMessage
        {
            set => RunOnUiThread(() => FindViewById<TextView>(Resource.Id.modal_list_message).SetTextAndVisibility(value));
        }
    }

    /// <summary>
    /// The alerts of the assets just entered, by asset (AssetAlerts); Done closes it.
    /// </summary>
    [Activity]
    public class AssetAlertsActivity : BaseModalActivity, IAssetAlertsAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.modal_list);
            AssetAlertsController.Create(this, GetData<List<AssetAlertViewModel>>() ?? new List<AssetAlertViewModel>());
        }

        public List<AssetAlertViewModel> AssetAlerts
        {
            set => RunOnUiThread(() => FindViewById<ListView>(Resource.Id.modal_list_items).Adapter = new AssetAlertAdapter(this, value));
        }
    }

    /// <summary>
    /// What a container asset holds: its assets, not-scanned assets and hard goods (AssetContainerItems).
    /// </summary>
    [Activity]
    public class AssetContainerItemsActivity : BaseReviewItemsActivity, IReviewItemsAdapter
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AssetContainerItemsController.Create(this, GetData<ContainerChildItems>() ?? new ContainerChildItems());
        }
    }
}
