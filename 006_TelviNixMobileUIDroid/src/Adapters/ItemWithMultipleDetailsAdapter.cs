/*
 * Shows selectable items with up to three lines of text in the ActionFormSelectListItem layout.
 * When the given list is empty, it instead shows a single placeholder row built from noItemsText,
 * and every position reports itself as not enabled.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using ServiceStack;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Adapters;

public class ItemWithMultipleDetailsAdapter : BaseListAdapter<IItemWithDetails, ItemWithMultipleDetailsAdapter.ViewModel>
{

    /// <summary>
    /// One flag covers every position at once; only the constructor clears it, and only when there
    /// are no items.
    /// </summary>
    private readonly bool isEnabled = true;

    public ItemWithMultipleDetailsAdapter(Activity context, List<IItemWithDetails> items, string noItemsText)
        : base(context, items, Resource.Layout.ActionFormSelectListItem)
    {

        if (items.IsNullOrEmpty())
        {
            isEnabled = false;

            // The placeholder is built from noItemsText and added to the same list object that was
            // passed to the base constructor.
            items.Add(new NoResultsItemWithDetails(noItemsText));
        }
    }

    public override bool IsEnabled(int position)
    {
        return isEnabled;
    }

    protected override ViewModel CreateViewModel(View view)
    {
        return new ViewModel
        {
            PrimaryText = view.FindViewById<TextView>(Resource.Id.PrimaryAutoCompleteValue),
            SecondaryText = view.FindViewById<TextView>(Resource.Id.SecondaryText),
            TertiaryText = view.FindViewById<TextView>(Resource.Id.TertiaryText)
        };
    }

    protected override void PopulateViewModel(ViewModel viewModel, IItemWithDetails item)
    {
        if (viewModel == null)
            return;

        viewModel.PrimaryText.Text = item.PrimaryText;

        // For the placeholder row, null is passed, so the secondary and tertiary lines get no
        // detail text; every other item passes its own SecondaryText and TertiaryText.
        viewModel.SecondaryText.SetTextAndVisibility(item.IsNoResultsItem ? null : item.SecondaryText);
        viewModel.TertiaryText.SetTextAndVisibility(item.IsNoResultsItem ? null : item.TertiaryText);
    }

    public class ViewModel
    {
        public TextView PrimaryText { get; set; }
        public TextView SecondaryText { get; set; }
        public TextView TertiaryText { get; set; }
    }
}
