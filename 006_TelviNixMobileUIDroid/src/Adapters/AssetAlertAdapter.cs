/*
 * Shows a list of asset alerts, one row_asset_alert row per AssetAlertViewModel, pairing each
 * asset's display name with its alert text.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public class AssetAlertAdapter : BaseListAdapter<AssetAlertViewModel, AssetAlertAdapter.ViewModel>
    {
        public class ViewModel
        {
            public TextView AssetDisplayNameView { get; set; }
            public TextView AlertTextView { get; set; }
        }

        public AssetAlertAdapter(Activity context, List<AssetAlertViewModel> data) : base(context, data, Resource.Layout.row_asset_alert)
        {
        }

        protected override ViewModel CreateViewModel(View view)
        {
            return new ViewModel
            {
                AssetDisplayNameView = view.FindViewById<TextView>(Resource.Id.dialog_asset_display_name),
                AlertTextView = view.FindViewById<TextView>(Resource.Id.dialog_alert_text),
            };
        }

        /// <summary>
        /// BaseListAdapter.GetView already skips null items, so the view model check is the one
        /// that matters here. When a recycled view's Tag does not hold a ViewModel, the row is left
        /// as it was.
        /// </summary>
        protected override void PopulateViewModel(ViewModel viewModel, AssetAlertViewModel data)
        {
            if (viewModel != null && data != null)
            {
                viewModel.AssetDisplayNameView.Text = data.AssetDisplayName;
                viewModel.AlertTextView.Text = data.AlertText;
            }
        }
    }
}
