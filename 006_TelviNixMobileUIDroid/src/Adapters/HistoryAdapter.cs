/*
 * Binds asset history entries to rows of the HistoryListRow layout. CreateViewModel looks up a
 * row's six text views once and keeps them in the nested ViewModel. PopulateViewModel then copies
 * one entry's display strings into those views.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Adapters;

public class HistoryAdapter : BaseListAdapter<AssetHistoryItemViewModel, HistoryAdapter.ViewModel>
{
    public HistoryAdapter(Activity context, System.Collections.Generic.List<AssetHistoryItemViewModel> data)
        : base(context, data, Resource.Layout.HistoryListRow)
    {
    }

    /// <summary>
    /// Resolves each TextView by its resource id; the holder returned here is the one
    /// PopulateViewModel later receives for this row.
    /// </summary>
    protected override ViewModel CreateViewModel(View view)
    {
        return new ViewModel
        {
            Action = view.FindViewById<TextView>(Resource.Id.HistoryAction),
            Date = view.FindViewById<TextView>(Resource.Id.HistoryDate),
            Location = view.FindViewById<TextView>(Resource.Id.HistoryLocation),
            Origin = view.FindViewById<TextView>(Resource.Id.HistoryOrigin),
            Invoice = view.FindViewById<TextView>(Resource.Id.HistoryInvoice),
            HolderStr = view.FindViewById<TextView>(Resource.Id.HistoryHolder)
        };
    }

    protected override void PopulateViewModel(ViewModel viewModel, AssetHistoryItemViewModel data)
    {
        // A missing holder leaves the row untouched instead of failing on the property assignments
        // below.
        if (viewModel == null)
            return;

        viewModel.Action.Text = data.Action;
        viewModel.Date.Text = data.DisplayDate;

        // Action and date get no visibility call here. For location, origin, invoice and holder,
        // each view's visibility follows whether its display string HasValue, so optional fields
        // an entry lacks are treated differently from filled ones.
        viewModel.Location.Text = data.DisplayLocation;
        viewModel.Location.SetVisibility(data.DisplayLocation.HasValue());

        viewModel.Origin.Text = data.DisplayOrigin;
        viewModel.Origin.SetVisibility(data.DisplayOrigin.HasValue());

        viewModel.Invoice.Text = data.DisplayInvoice;
        viewModel.Invoice.SetVisibility(data.DisplayInvoice.HasValue());

        viewModel.HolderStr.Text = data.DisplayHolderStr;
        viewModel.HolderStr.SetVisibility(data.DisplayHolderStr.HasValue());
    }

    public class ViewModel
    {
        public TextView Action { get; set; }
        public TextView Date { get; set; }
        public TextView Location { get; set; }
        public TextView Origin { get; set; }
        public TextView Invoice { get; set; }
        public TextView HolderStr { get; set; }
    }
}
