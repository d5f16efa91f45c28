/*
 * Fills one list row per DeliveryAction using the Unsigned_Delivery_Row layout, which the
 * constructor hands to the base adapter. CreateViewModel finds the row's seven TextViews, and
 * PopulateViewModel writes one delivery's values into them. The ship and return counts get their
 * labels from localized strings.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public class UnsignedDeliveryAdapter : BaseListAdapter<DeliveryAction, UnsignedDeliveryAdapter.ViewModel>
    {
        public UnsignedDeliveryAdapter(Activity context, List<DeliveryAction> data) : base(context, data, Resource.Layout.Unsigned_Delivery_Row) { }

        protected override ViewModel CreateViewModel(View view) =>
            new ViewModel
            {
                OrderNumber = view.FindViewById<TextView>(Resource.Id.tvOrder),
                RecordDate = view.FindViewById<TextView>(Resource.Id.tvDate),
                CustomerId = view.FindViewById<TextView>(Resource.Id.tvCustomerId),
                LeftLabel = view.FindViewById<TextView>(Resource.Id.tvLeftLabel),
                LeftCount = view.FindViewById<TextView>(Resource.Id.tvLeftCount),
                RightLabel = view.FindViewById<TextView>(Resource.Id.tvRightLabel),
                RightCount = view.FindViewById<TextView>(Resource.Id.tvRightCount)
            };

        protected override void PopulateViewModel(ViewModel viewModel, DeliveryAction delivery)
        {
            // A null view model leaves the row unchanged. The delivery itself is not checked, so
            // both it and its Holder must be non-null.
            if (viewModel != null)
            {
                viewModel.OrderNumber.Text = delivery.ControlStr;
                viewModel.RecordDate.Text = delivery.LocalEffectiveDate;
                viewModel.CustomerId.Text = delivery.Holder.MId;
                // The left pair always shows the ship count and the right pair the return count,
                // each next to a localized label.
                viewModel.LeftLabel.Text = Localization.LocalizableStrings.RowLabelShip;
                viewModel.LeftCount.Text = delivery.ShipCountString;
                viewModel.RightLabel.Text = Localization.LocalizableStrings.RowLabelReturn;
                viewModel.RightCount.Text = delivery.ReturnCountString;
            }
        }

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
