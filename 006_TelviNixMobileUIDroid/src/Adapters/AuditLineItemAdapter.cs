/*
 * Lists audit results per product code, each row showing found and missing quantities, and falls
 * back to a single disabled message row when there are no items. The constructor used decides the
 * behavior. The showDetails constructor may insert a NoItemsRow placeholder into the caller's
 * list. The click constructor keeps details on and routes row taps to the supplied callback.
 * CreateViewModel wires one click handler per view, which calls whatever action PopulateViewModel
 * last stored on the view model.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public class AuditLineItemAdapter : BaseListAdapter<AuditLineItem, AuditLineItemAdapter.ViewModel>
    {
        public class ViewModel
        {
            public Action ItemClicked { get; set; }
            public RelativeLayout LineItemLayout { get; set; }
            public TextView ProductCodeName { get; set; }
            public TextView ProductCodeDescription { get; set; }
            public TextView FoundQuantity { get; set; }
            public TextView MissingQuantity { get; set; }
            public ImageView SurpriseFindIcon { get; set; }
            public TextView NoItemsText { get; set; }
        }

        /// <summary>
        /// Private sentinel type; PopulateViewModel recognizes it with an is check and draws the
        /// no-items message in place of a line item.
        /// </summary>
        private class NoItemsRow : AuditLineItem
        {
            public NoItemsRow()
            {
            }
        }

        /// <summary>
        /// Defaults to a no-op so a tap never needs a null check, including with the showDetails
        /// constructor, which does not set it.
        /// </summary>
        private readonly Func<IExpectedAssetsLineItem, Task> itemClicked = _ => Task.CompletedTask;
        private readonly bool showDetails = true;
        private bool isEnabled = true;

        /// <summary>
        /// Only this constructor handles an empty list. It adds the placeholder to the same list
        /// instance that was passed in, which the base keeps as Data, so the caller's list gains
        /// one entry.
        /// </summary>
        public AuditLineItemAdapter(Activity context, List<AuditLineItem> items, bool showDetails) : base(context, items, Resource.Layout.row_audit_results)
        {
            this.showDetails = showDetails;
            HandleNoItemsCase(items);
        }

        /// <summary>
        /// This path leaves showDetails at true and adds no placeholder, so an empty list shows no
        /// rows at all.
        /// </summary>
        public AuditLineItemAdapter(Activity context, List<AuditLineItem> items, Func<IExpectedAssetsLineItem, Task> itemClicked) : base(
            context, items, Resource.Layout.row_audit_results)
        {
            this.itemClicked = itemClicked ?? (_ => Task.CompletedTask);
        }

        private void HandleNoItemsCase(List<AuditLineItem> items)
        {
            if (items.None())
            {
                items.Add(new NoItemsRow());
                isEnabled = false;
            }
        }

        /// <summary>
        /// The flag applies to the whole adapter: once the placeholder is added, every position
        /// reports disabled, which for a one-row list means only the message row.
        /// </summary>
        public override bool IsEnabled(int position)
        {
            return isEnabled;
        }

        protected override ViewModel CreateViewModel(View view)
        {
            var model = new ViewModel
            {
                LineItemLayout = view.FindViewById<RelativeLayout>(Resource.Id.row_audit_results),
                ProductCodeName = view.FindViewById<TextView>(Resource.Id.audit_row_location_name),
                ProductCodeDescription = view.FindViewById<TextView>(Resource.Id.audit_row_location_description),
                FoundQuantity = view.FindViewById<TextView>(Resource.Id.audit_row_found_value),
                MissingQuantity = view.FindViewById<TextView>(Resource.Id.audit_row_missing_value),
                SurpriseFindIcon = view.FindViewById<ImageView>(Resource.Id.SurpriseFindIcon),
                NoItemsText = view.FindViewById<TextView>(Resource.Id.audit_message_no_items)
            };

            // Attached once per inflated view. It reads ItemClicked at tap time, so rebinding a
            // recycled view changes the action without stacking handlers.
            model.LineItemLayout.Click += (sender, args) => model.ItemClicked?.Invoke();
            return model;
        }

        protected override void PopulateViewModel(ViewModel viewModel, AuditLineItem lineItem)
        {
            if (viewModel == null)
            {
                return;
            }

            if (lineItem is NoItemsRow)
            {
                viewModel.NoItemsText.SetTextAndVisibility(LocalizableStrings.NoExpectedAssets);
                viewModel.LineItemLayout.SetVisibility(false);
                return;
            }

            viewModel.ProductCodeName.Text = lineItem.ProductCode.Name;
            viewModel.ProductCodeDescription.SetTextAndVisibility(lineItem.ProductCode.Description);
            viewModel.FoundQuantity.Text = lineItem.TotalQuantity.ToCultureString();
            // Without details, ItemClicked is never assigned, so taps stay no-ops. With details,
            // the missing count turns red when any assets are missing (for example
            // MissingAssetsQuantity 2) and dark green at 0.
            if (showDetails)
            {
                viewModel.ItemClicked = () => { itemClicked(lineItem); };
                viewModel.MissingQuantity.Text = lineItem.MissingQuantityDescription;
                viewModel.MissingQuantity.SetTextColor(lineItem.MissingAssetsQuantity > 0 ? Color.Red : Color.DarkGreen);
                viewModel.SurpriseFindIcon.SetVisibility(lineItem.HasSurpriseFind || lineItem.HasUnexpectedNotScannedAssets);
            }

            // The missing quantity is hidden entirely when details are off, so its stale text and
            // color do not matter.
            viewModel.MissingQuantity.SetVisibility(showDetails);
            // Clears the message a recycled placeholder row may have shown. LineItemLayout is
            // made visible again here.
            viewModel.NoItemsText.SetVisibility(false);
            viewModel.LineItemLayout.SetVisibility(true);
        }
    }
}
