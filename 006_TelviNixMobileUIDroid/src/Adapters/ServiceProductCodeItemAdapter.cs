/*
 * Shows service product codes in a list, one row per code with its name and description.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Widget;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public class ServiceProductCodeItemAdapter : BaseListAdapter<ServiceProductCode, ServiceProductCodeItemAdapter.ViewModel>
    {
        /// <summary>
        /// ToList copies the sequence into a new list at construction, so later changes to the
        /// source sequence are not shown.
        /// </summary>
        public ServiceProductCodeItemAdapter(Android.App.Activity context,
            IEnumerable<ServiceProductCode> data)
            : base(context, data.ToList(), Resource.Layout.list_item_service_product_code)
        {
        }

        protected override ViewModel CreateViewModel(Android.Views.View view)
        {
            return new ViewModel
            {
                ProductCode = view.FindViewById<TextView>(Resource.Id.ProductCode),
                Description = view.FindViewById<TextView>(Resource.Id.Description),
            };
        }

        /// <summary>
        /// Returns without binding when viewModel is null. The name is set directly, and the
        /// description through SetTextAndVisibility.
        /// </summary>
        protected override void PopulateViewModel(ViewModel viewModel, ServiceProductCode data)
        {
            if (viewModel == null)
            {
                return;
            }

            viewModel.ProductCode.Text = data.Name;

            viewModel.Description.SetTextAndVisibility(data.Description);
        }

        public class ViewModel
        {
            public TextView ProductCode { get; set; }
            public TextView Description { get; set; }
        }
    }
}
