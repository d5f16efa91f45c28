/*
 * Binds each ActionSummaryItem to one row_action_summary row through BaseListAdapter. The base
 * inflates or recycles the view, then calls CreateViewModel once per new view and
 * PopulateViewModel on every bind. Each row has two label views with the same text, and whether
 * the item has an AssetCount decides which of them is shown.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public class ActionSummaryAdapter : BaseListAdapter<ActionSummaryItem, ActionSummaryAdapter.ViewModel>
    {
        public class ViewModel
        {
            public TextView Label { get; set; }
            public TextView AssetLabel { get; set; }
            public TextView Value { get; set; }
            public TextView AssetCount { get; set; }
            public TextView SecondaryCount { get; set; }
        }

        /// <summary>
        /// The incoming sequence is copied into a new list with ToList, so the adapter binds to
        /// that copy and not to the caller's collection.
        /// </summary>
        public ActionSummaryAdapter(Activity context, IEnumerable<ActionSummaryItem> data) : base(context, data.ToList(), Resource.Layout.row_action_summary)
        {
        }

        protected override ViewModel CreateViewModel(View view)
        {
            return new ViewModel
            {
                Label = view.FindViewById<TextView>(Resource.Id.label),
                AssetLabel = view.FindViewById<TextView>(Resource.Id.assetLabel),
                Value = view.FindViewById<TextView>(Resource.Id.value),
                AssetCount = view.FindViewById<TextView>(Resource.Id.asset_count),
                SecondaryCount = view.FindViewById<TextView>(Resource.Id.additional_count),
            };
        }

        protected override void PopulateViewModel(ViewModel viewModel, ActionSummaryItem data)
        {
            if (viewModel != null)
            {
                viewModel.Label.Text = data.LabelText;
                viewModel.AssetLabel.Text = data.LabelText;
                viewModel.Value.Text = data.ValueText;
                viewModel.AssetCount.Text = data.AssetCount;
                viewModel.SecondaryCount.Text = data.SecondaryCount;

                // Label and AssetLabel are mutually exclusive: Label is shown only when AssetCount
                // is empty, and AssetLabel, along with the count, only when it has a value.
                viewModel.Label.SetVisibility(data.AssetCount.DoesNotHaveValue());
                viewModel.AssetLabel.SetVisibility(data.AssetCount.HasValue());
                viewModel.Value.SetVisibility(data.ValueText.HasValue());
                viewModel.AssetCount.SetVisibility(data.AssetCount.HasValue());
                viewModel.SecondaryCount.SetVisibility(data.SecondaryCount.HasValue());

                // GetDimension gives pixels as a float, which is cast to int before scaling, so a
                // 16.7 px dimension at level 2 gives 16 * 2 = 32 px of left padding. Only Label is
                // indented, not AssetLabel.
                var indentationAmount = (int)Context.Resources.GetDimension(Resource.Dimension.indentation_amount) * data.IndentationLevel;
                viewModel.Label.SetPadding(indentationAmount, 0, 0, 0);
            }
        }
    }
}
