/*
 * Binds each customer audit line item to a list row showing the product code name, description and
 * found quantity. When details are on, the row also shows the missing quantity and a surprise-find
 * icon, and forwards clicks. CreateViewModel looks up the row's views once and subscribes the
 * row's click. PopulateViewModel then fills those views for each item, and a click reaches the
 * caller's callback through the ItemClicked action set during binding.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Data.Tables.Live;

using TelviNix.Mobile.Models;
using System;
using System.Collections.Generic;
using TelviNix.Mobile.UI.Droid.Extensions;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public class CustomerAuditLineItemAdapter : BaseListAdapter<CustomerAuditLineItem, CustomerAuditLineItemAdapter.ViewModel>
    {
        public class ViewModel
        {
            public Action ItemClicked { get; set; }
            public RelativeLayout Layout { get; set; }
            public TextView ProductCodeName { get; set; }
            public TextView ProductCodeDescription { get; set; }
            public TextView FoundQuantity { get; set; }
            public TextView MissingQuantity { get; set; }
            public ImageView SurpriseFindIcon { get; set; }
        }

        /// <summary>
        /// Default no-op callback, so a forwarded click always has something to invoke even when no
        /// callback is given.
        /// </summary>
        readonly Func<IExpectedAssetsLineItem, Task> itemClicked = (IExpectedAssetsLineItem i) => Task.CompletedTask;

        bool showDetails = true;

        /// <summary>
        /// Keeps the no-op click callback. With showDetails false, binding never assigns
        /// ItemClicked, so clicks on those rows do nothing.
        /// </summary>
        public CustomerAuditLineItemAdapter(Activity context, List<CustomerAuditLineItem> items, bool showDetails) : base(context, items, Resource.Layout.RecyclerItemCustomerAuditItem)
        {
            this.showDetails = showDetails;
        }
        /// <summary>
        /// showDetails stays true here, so rows bound through this constructor show details and
        /// forward clicks; a null callback is replaced by the no-op.
        /// </summary>
        public CustomerAuditLineItemAdapter(Activity context, List<CustomerAuditLineItem> items, Func<IExpectedAssetsLineItem, Task> itemClicked) : base(context, items, Resource.Layout.RecyclerItemCustomerAuditItem)
        {
            this.itemClicked = itemClicked ?? ((IExpectedAssetsLineItem i) => Task.CompletedTask);
        }
        protected override ViewModel CreateViewModel(View view)
        {
            var model = new ViewModel
            {
                Layout = view.FindViewById<RelativeLayout>(Resource.Id.relativeLayoutCustomerAuditItemRoot),
                ProductCodeName = view.FindViewById<TextView>(Resource.Id.textViewProductCodeName),
                ProductCodeDescription = view.FindViewById<TextView>(Resource.Id.textViewProductCodeDescription),
                FoundQuantity = view.FindViewById<TextView>(Resource.Id.textViewFoundQuantity),
                MissingQuantity = view.FindViewById<TextView>(Resource.Id.textViewMissingQuantity),
                SurpriseFindIcon = view.FindViewById<ImageView>(Resource.Id.imageViewCustomerAuditItemSurpriseFindIcon),
            };

            // Subscribed once per created view and reads ItemClicked at click time, so each rebind
            // redirects the click without adding another handler.
            model.Layout.Click += (sender, args) =>
            {
                model.ItemClicked?.Invoke();
            };

            return model;
        }

        protected override void PopulateViewModel(ViewModel viewModel, CustomerAuditLineItem lineItem)
        {
            // A null view model leaves the row untouched.
            if (viewModel == null)
            {
                return;
            }

            viewModel.ProductCodeName.Text = lineItem.ProductCode.Name;
            viewModel.ProductCodeDescription.SetTextAndVisibility(lineItem.ProductCode.Description);
            viewModel.FoundQuantity.Text = lineItem.TotalQuantity.ToCultureString();
            if (showDetails)
            {
                viewModel.ItemClicked = () => itemClicked.Invoke(lineItem);
                viewModel.MissingQuantity.Text = lineItem.MissingQuantityDescription;
                // Red when any assets are missing: 2 missing gives red, 0 gives dark green.
                viewModel.MissingQuantity.SetTextColor(lineItem.MissingAssetsQuantity > 0 ? Color.Red : Color.DarkGreen);
                viewModel.SurpriseFindIcon.SetVisibility(lineItem.SurpriseFindQuantity > 0, false);
            }
            // Sits outside the if, so the missing-quantity view's visibility follows showDetails
            // in both cases.
            viewModel.MissingQuantity.SetVisibility(showDetails, false);
        }
    }
}
