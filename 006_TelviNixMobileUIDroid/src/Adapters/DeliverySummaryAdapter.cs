/*
 * Fills each summary row from an IDeliverySummary: control string, local effective date, holder
 * id, and a ship count and a return count under localized labels. CreateViewModel looks up the
 * row's views once per created row, and PopulateViewModel only writes text into those cached
 * views. The adapter keeps no state of its own beyond what the base class holds.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public class DeliverySummaryAdapter : BaseListAdapter<IDeliverySummary, DeliverySummaryAdapter.ViewModel>
    {
        public DeliverySummaryAdapter(Activity context, List<IDeliverySummary> data)
            : base(context, data, Resource.Layout.summary_row)
        {
        }

        protected override ViewModel CreateViewModel(View view)
        {
            return new ViewModel
            {
                OrderNumber = view.FindViewById<TextView>(Resource.Id.summary_control_number),
                RecordDate = view.FindViewById<TextView>(Resource.Id.summary_date),
                CustomerId = view.FindViewById<TextView>(Resource.Id.summary_customer_id),
                LeftLabel = view.FindViewById<TextView>(Resource.Id.summary_left_label),
                LeftCount = view.FindViewById<TextView>(Resource.Id.summary_left_count),
                RightLabel = view.FindViewById<TextView>(Resource.Id.summary_right_label),
                RightCount = view.FindViewById<TextView>(Resource.Id.summary_right_count),
            };
        }

        protected override void PopulateViewModel(ViewModel viewModel, IDeliverySummary delivery)
        {
            // With no holder there is nothing to fill, so the row keeps whatever text it had.
            if (viewModel == null) return;
            viewModel.OrderNumber.Text = delivery.ControlStr;
            viewModel.RecordDate.Text = delivery.LocalEffectiveDate;
            // A summary with no Holder leaves the customer id text null instead of throwing.
            viewModel.CustomerId.Text = delivery.Holder?.MId;
            // The left and right pairs are fixed to ship and return here, and their labels are
            // rewritten on every populate though they never vary by row.
            viewModel.LeftLabel.Text = LocalizableStrings.RowLabelShip;
            viewModel.LeftCount.Text = delivery.ShipCountString;
            viewModel.RightLabel.Text = LocalizableStrings.RowLabelReturn;
            viewModel.RightCount.Text = delivery.ReturnCountString;
        }

        /// <summary>
        /// Caches the seven TextViews found for a row so filling it doesn't search the view tree
        /// again.
        /// </summary>
        public class ViewModel
        {
            public TextView OrderNumber { get; set; }
            public TextView RecordDate { get; set; }
            public TextView CustomerId { get; set; }
            public TextView LeftLabel { get; set; }
            public TextView LeftCount { get; set; }
            public TextView RightLabel { get; set; }
            public TextView RightCount { get; set; }
        }
    }
}
