using Android.App;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    /// <summary>
    /// One choice of a list: the item, its detail lines and an optional warning.
    /// </summary>
    public class ItemWithDetail
    {
        public int Id { get; set; }
        public string Item { get; set; }
        public string Detail { get; set; }
        public string Warning { get; set; }
    }

    /// <summary>
    /// Rows of items with details; each row's details button shows the item's full details.
    /// </summary>
    public class ItemWithDetailAdapter : BaseListAdapter<ItemWithDetail, ItemWithDetailAdapter.ViewModel>
    {
        private readonly Action<int> showDetails;

        public ItemWithDetailAdapter(Activity context, List<ItemWithDetail> data, Action<int> showDetails)
            : base(context, data, Resource.Layout.row_item_with_detail)
        {
            this.showDetails = showDetails;
        }

        protected override ViewModel CreateViewModel(View view)
        {
            var viewModel = new ViewModel
            {
                Item = view.FindViewById<TextView>(Resource.Id.item_with_detail_item),
                Detail = view.FindViewById<TextView>(Resource.Id.item_with_detail_detail),
                Warning = view.FindViewById<TextView>(Resource.Id.item_with_detail_warning),
                DetailsButton = view.FindViewById<ImageView>(Resource.Id.item_with_detail_details_button),
            };

            // Wired once per row view; the handler reads the id the row shows when tapped.
            viewModel.DetailsButton.Click += (_, _) => showDetails?.Invoke(viewModel.ItemId);
            return viewModel;
        }

        protected override void PopulateViewModel(ViewModel viewModel, ItemWithDetail data)
        {
            viewModel.ItemId = data.Id;
            viewModel.Item.Text = data.Item;
            viewModel.Detail.SetTextAndVisibility(data.Detail);
            viewModel.Warning.SetTextAndVisibility(data.Warning);
            viewModel.DetailsButton.SetVisibility(showDetails != null);
        }

        public class ViewModel
        {
            public int ItemId { get; set; }
            public TextView Item { get; set; }
            public TextView Detail { get; set; }
            public TextView Warning { get; set; }
            public ImageView DetailsButton { get; set; }
        }
    }
}
