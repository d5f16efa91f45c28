/*
 * Binds audit line item assets of three kinds (unique, not scanned and placeholder) to recycler
 * rows, and keeps a selection that survives view reuse. Selection lives in a set of assets. Each
 * bind copies set membership into the row's IsSelected, and each click first runs the caller's
 * OnClick, then copies the row's selected state back into the set. Bound view models are also
 * recorded, so DeselectAll can clear both the set and those rows and then rebind.
 */
using Android.Graphics;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public class CustomerAuditLineItemAssetAdapter : 
        BaseRecyclerAdapter<ICustomerAuditLineItemAsset, CustomerAuditLineItemAssetAdapter.ViewModel>
    {
        /// <summary>
        /// Receives every view model passed to OnPopulateViewModel, appended on each bind;
        /// DeselectAll walks this list.
        /// </summary>
        private readonly List<ViewModel> viewModels = new List<ViewModel>();
        /// <summary>
        /// Holds the selection keyed by asset, because row views are reused for different
        /// positions.
        /// </summary>
        private readonly HashSet<ICustomerAuditLineItemAsset> selectedAssets = new HashSet<ICustomerAuditLineItemAsset>();
        /// <summary>
        /// The base gets SelectionMode.None; selection is tracked by this adapter's own set.
        /// </summary>
        public CustomerAuditLineItemAssetAdapter(List<ICustomerAuditLineItemAsset> data) 
        :       base(data, Resource.Layout.RecyclerItemCustomerAuditAsset, Models.SelectionMode.None)
        {
        }
        protected override ViewModel CreateViewModel(Android.Views.View view)
        {
            return new ViewModel(view);
        }
        /// <summary>
        /// Read at bind time, so rows bound while it is null get no click action.
        /// </summary>
        public Action<ICustomerAuditLineItemAsset, ISelectable> OnClick
        {
            private get; set;
        }
        protected override void OnPopulateViewModel(ViewModel viewModel, ICustomerAuditLineItemAsset data, int position)
        {
            viewModels.Add(viewModel);
            
            // Hidden first so a reused row does not keep the previous asset's secondary text or
            // icon; only the type-specific binders show them again.
            viewModel.SecondaryText.SetVisibility(false, false);
            viewModel.SurpriseFindIcon.SetVisibility(false, false);
            viewModel.IsSelected = selectedAssets.Contains(data);
            // Assets of any other type leave the primary text as the reused row had it.
            switch (data)
            {
                case CustomerAuditLineItemUniqueAsset uniqueAsset:
                    PopulateViewModelWith(viewModel, uniqueAsset);
                    break;

                case CustomerAuditLineItemNotScannedAsset notScannedAsset:
                    PopulateViewModelWith(viewModel, notScannedAsset);
                    break;

                case CustomerAuditLineItemAssetPlaceholder placeholder:
                    PopulateViewModelWith(viewModel, placeholder);
                    break;
            }

            viewModel.ItemView.Enabled = data.IsSelectable;
            if (OnClick != null)
            {
                // The caller's callback runs first and may change the row's selection. The set is
                // then synced from the row, so reversing the order would store the state from
                // before the click.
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
                // Clears a handler a reused view model may carry from an earlier bind.
                viewModel.OnClick = null;
            }
            
            if (data.IsSelectable)
            {
                viewModel.Layout.SetBackgroundResource(Resource.Color.darkOrange);
            }
        }
        /// <summary>
        /// Clears the set and each recorded row. NotifyDataSetChanged then rebinds the rows, which
        /// read the now empty set.
        /// </summary>
        public void DeselectAll()
        {
            selectedAssets.Clear();
            foreach (var viewModel in viewModels)
            {
                viewModel.IsSelected = false;
            }
            NotifyDataSetChanged();
        }
        private static void PopulateViewModelWith(ViewModel viewModel, CustomerAuditLineItemUniqueAsset uniqueAsset)
        { 
            viewModel.PrimaryText.Text = uniqueAsset.TrackNum.ValueOr(LocalizableStrings.Unknown);
            viewModel.SecondaryText.SetTextAndVisibility(uniqueAsset.CrossRef.ValueOr(LocalizableStrings.Unknown));
            viewModel.SurpriseFindIcon.SetVisibility(uniqueAsset.IsSurpriseFind, false);
        }
        /// <summary>
        /// The secondary text puts the missing quantity, formatted for the current culture, into
        /// the localized not-scanned template.
        /// </summary>
        private static void PopulateViewModelWith(ViewModel viewModel, CustomerAuditLineItemNotScannedAsset notScannedAsset)
        {
            viewModel.PrimaryText.Text = LocalizableStrings.LabelNotScanned;
            viewModel.SecondaryText.SetTextAndVisibility(LocalizableStrings.CustomerAuditNotScannedQuantityX0.FormatUsing(notScannedAsset.MissingQuantity.ToCultureString()));
        }
        /// <summary>
        /// Shows only the placeholder's own text; the secondary text and icon stay hidden from the
        /// reset in OnPopulateViewModel.
        /// </summary>
        private static void PopulateViewModelWith(ViewModel viewModel, CustomerAuditLineItemAssetPlaceholder placeholder)
        {
            viewModel.PrimaryText.Text = placeholder.Text;
        }
        public class ViewModel : BaseRecyclerViewModel, ISelectable
        {
            public ViewModel(Android.Views.View view) : base(view)
            {
                Layout = view.FindViewById<RelativeLayout>(Resource.Id.relativeLayoutRoot);
                PrimaryText = view.FindViewById<TextView>(Resource.Id.textViewPrimaryText);
                SecondaryText = view.FindViewById<TextView>(Resource.Id.textViewSecondaryText);
                SurpriseFindIcon = view.FindViewById<ImageView>(Resource.Id.imageViewSurpriseFindIcon);
                // Passes this view model as the ISelectable and reads OnClick at click time, so
                // the handler from the latest bind is the one that runs.
                view.Click += (sender, args) =>
                {
                    OnClick?.Invoke(this);
                };
            }
            public Action<ISelectable> OnClick { private get; set; }
            public RelativeLayout Layout { get; }
            public TextView PrimaryText { get; }
            public TextView SecondaryText { get; }
            public ImageView SurpriseFindIcon { get; }
            /// <summary>
            /// Selection is stored only in the root layout's Selected state. It belongs to the
            /// view; the adapter restores it from the bound asset on each bind.
            /// </summary>
            public bool IsSelected
            {
                get { return Layout.Selected; }
                set { Layout.Selected = value; }
            }
        }
    }
}
