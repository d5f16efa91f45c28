using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    /// <summary>
    /// Load lines in sections by order (GetSectionTitle): each row shows the product, the ordered and
    /// the actual quantity, and the difference reason when reasons are shown.
    /// </summary>
    public class LoadLineItemAdapter : BaseSectionedRecyclerAdapter<LoadLineItem, LoadLineItemAdapter.ViewModel>
    {
        public LoadLineItemAdapter() : base(LoadLineItem.GetSectionTitle, Resource.Layout.row_load_line_item, SelectionMode.None)
        {
        }

        public bool ShowOrdered { private get; set; } = true;

        public bool ShowReasonCode { private get; set; }

        protected override ViewModel CreateViewModel(View view) => new ViewModel(view);

        protected override void OnPopulateViewModel(ViewModel viewModel, SectionModel<LoadLineItem> data, int position)
        {
            var line = data.Model;
            viewModel.Name.Text = line.DisplayName;
            viewModel.Ordered.Text = line.OrderedQuantity.ToString("0.####");
            viewModel.Ordered.SetVisibility(ShowOrdered);
            viewModel.Actual.Text = line.ActualQuantity.ToString("0.####");
            viewModel.ReasonCode.SetTextAndVisibility(ShowReasonCode ? line.ReasonCode?.Code : null);
        }

        public class ViewModel : BaseRecyclerViewModel
        {
            public ViewModel(View view) : base(view)
            {
                Name = view.FindViewById<TextView>(Resource.Id.load_line_name);
                Ordered = view.FindViewById<TextView>(Resource.Id.load_line_ordered);
                Actual = view.FindViewById<TextView>(Resource.Id.load_line_actual);
                ReasonCode = view.FindViewById<TextView>(Resource.Id.load_line_reason_code);
            }

            public TextView Name { get; }

            public TextView Ordered { get; }

            public TextView Actual { get; }

            public TextView ReasonCode { get; }
        }
    }
}
