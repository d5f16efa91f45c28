/*
 * Binds audit line item assets to rows of a recycler list, with one of three layouts depending on
 * the asset's concrete type: unique asset, not-scanned quantity or placeholder. The adapter passes
 * SelectionMode.None to its base and tracks selection itself, in a set of assets that outlives
 * recycled row views. On each bind it resets the row, restores its selected state from that set
 * and installs a click handler for the bound asset. DeselectAll clears the set and every recorded
 * row, then asks for a rebind.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public class AuditLineItemAssetAdapter : BaseRecyclerAdapter<IAuditLineItemAsset, AuditLineItemAssetAdapter.ViewModel>
    {
        /// <summary>
        /// Row view holder whose selected state is the layout's Selected flag, which the selector
        /// background set for selectable rows can draw from.
        /// </summary>
        public class ViewModel : BaseRecyclerViewModel, ISelectable
        {
            #region Properties

            public Action<ISelectable> OnClick { private get; set; }

            public RelativeLayout Layout { get; }
            public TextView PrimaryText { get; }
            public TextView SecondaryText { get; }
            public ImageView SurpriseFindIcon { get; }

            /// <summary>
            /// Selection lives on the layout view; the adapter restores it from the bound asset on
            /// each bind.
            /// </summary>
            public bool IsSelected
            {
                get => Layout.Selected;
                set => Layout.Selected = value;
            }

            #endregion

            public ViewModel(View view) : base(view)
            {
                Layout = view.FindViewById<RelativeLayout>(Resource.Id.RelativeLayout);
                PrimaryText = view.FindViewById<TextView>(Resource.Id.TextView_AuditLineItemAsset_PrimaryText);
                SecondaryText = view.FindViewById<TextView>(Resource.Id.TextView_AuditLineItemAsset_SecondaryText);
                SurpriseFindIcon = view.FindViewById<ImageView>(Resource.Id.ImageView_AuditLineItemAsset_SurpriseFindIcon);

                // The Click handler is attached once per view holder, but OnClick is reassigned on
                // every bind, so a recycled row reports clicks for its current asset.
                view.Click += (sender, args) => OnClick?.Invoke(this);
            }
        }

        #region Fields

        /// <summary>
        /// Each bind appends the view model it populated, so DeselectAll can reach rows already on
        /// screen.
        /// </summary>
        private readonly List<ViewModel> viewModels = new List<ViewModel>();
        /// <summary>
        /// Selection is keyed by asset rather than by row, because a row view is reused for
        /// different assets as the list scrolls.
        /// </summary>
        private readonly HashSet<IAuditLineItemAsset> selectedAssets = new HashSet<IAuditLineItemAsset>();

        #endregion

        #region Properties

        public Action<IAuditLineItemAsset, ISelectable> OnClick { private get; set; }

        #endregion

        public AuditLineItemAssetAdapter(List<IAuditLineItemAsset> data) : base(data, Resource.Layout.list_item_audit_line_item_asset, Models.SelectionMode.None)
        {
        }

        protected override ViewModel CreateViewModel(View view)
        {
            return new ViewModel(view);
        }

        protected override void OnPopulateViewModel(ViewModel viewModel, IAuditLineItemAsset data, int position)
        {
            viewModels.Add(viewModel);

            // Both optional views are hidden first because recycled rows may still show them from
            // a previous asset; the type-specific populate methods reveal them again.
            viewModel.SecondaryText.SetVisibility(false);
            viewModel.SurpriseFindIcon.SetVisibility(false);
            viewModel.IsSelected = selectedAssets.Contains(data);

            switch (data)
            {
                case AuditLineItemUniqueAsset uniqueAsset:
                    PopulateViewModelWith(viewModel, uniqueAsset);
                    break;
                case AuditLineItemNotScannedAsset notScannedAsset:
                    PopulateViewModelWith(viewModel, notScannedAsset);
                    break;
                case AuditLineItemAssetPlaceholder placeholder:
                    PopulateViewModelWith(viewModel, placeholder);
                    break;
            }

            viewModel.ItemView.Enabled = data.IsSelectable;

            if (OnClick != null)
            {
                // The outside callback runs first, and the row's IsSelected is read afterwards, so
                // whatever selection that callback leaves on the row is copied into
                // selectedAssets.
                viewModel.OnClick = selectable =>
                {
                    OnClick(data, selectable);
                    if (viewModel.IsSelected)
                    {
                        selectedAssets.Add(data);
                    }
                    else
                    {
                        selectedAssets.Remove(data);
                    }
                };
            }
            else
            {
                // Clearing the handler stops a recycled row from invoking a callback captured for
                // an earlier asset.
                viewModel.OnClick = null;
            }

            if (data.IsSelectable)
            {
                viewModel.Layout.SetBackgroundResource(Resource.Drawable.selector_list);
            }
        }

        public void DeselectAll()
        {
            selectedAssets.Clear();
            foreach (var viewModel in viewModels)
            {
                viewModel.IsSelected = false;
            }

            // The set and the rows are cleared before the rebind, so rows bound again read an
            // empty selection.
            NotifyDataSetChanged();
        }

        private static void PopulateViewModelWith(ViewModel viewModel, AuditLineItemUniqueAsset uniqueAsset)
        {
            // When TrackNum has no value, the row shows the localized Unknown label instead;
            // CrossRef gets the same fallback below.
            viewModel.PrimaryText.Text = uniqueAsset.TrackNum.ValueOr(LocalizableStrings.Unknown);
            viewModel.SecondaryText.SetTextAndVisibility(uniqueAsset.CrossRef.ValueOr(LocalizableStrings.Unknown));
            viewModel.SurpriseFindIcon.SetVisibility(uniqueAsset.IsSurpriseFind);
        }

        private static void PopulateViewModelWith(ViewModel viewModel, AuditLineItemNotScannedAsset notScannedAsset)
        {
            viewModel.PrimaryText.Text = LocalizableStrings.LabelNotScanned;
            // The missing quantity is converted to a culture-formatted string and inserted into
            // the localized not-scanned template.
            viewModel.SecondaryText.SetTextAndVisibility(LocalizableStrings.CustomerAuditNotScannedQuantityX0.FormatUsing(notScannedAsset.MissingQuantity.ToCultureString()));
        }

        private static void PopulateViewModelWith(ViewModel viewModel, AuditLineItemAssetPlaceholder placeholder)
        {
            // A placeholder shows only its own text, leaving the secondary text and icon hidden
            // from the reset above.
            viewModel.PrimaryText.Text = placeholder.Text;
        }
    }
}
