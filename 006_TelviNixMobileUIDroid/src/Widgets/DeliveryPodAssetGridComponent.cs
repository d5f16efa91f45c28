using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// A grid of an order's line items: one row per item with its ordered quantity and, when shown,
    /// the actual quantity delivered.
    /// </summary>
    public class DeliveryPodAssetGridComponent : LinearLayout
    {
        private List<OrderLineItem> lineItems = new List<OrderLineItem>();
        private bool showActualColumn = true;
        private string orderedLabel = LocalizableStrings.LabelOrdered;

        public DeliveryPodAssetGridComponent(Context context) : this(context, null)
        {
        }

        public DeliveryPodAssetGridComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.delivery_pod_asset_grid_component, this, true);
        }

        /// <summary>
        /// Rows do not react to taps.
        /// </summary>
        public bool DisableClickability { get; set; }

        /// <summary>
        /// Quantities can be edited; off, the grid only shows them.
        /// </summary>
        public bool EditEnabled { get; set; }

        public bool ShowActualColumn
        {
            set
            {
                showActualColumn = value;
                ShowRows();
            }
        }

        public string OrderedLabel
        {
            set
            {
                orderedLabel = value;
                ShowRows();
            }
        }

        public List<OrderLineItem> LineItems
        {
            set
            {
                lineItems = value ?? new List<OrderLineItem>();
                ShowRows();
            }
        }

        private void ShowRows()
        {
            FindViewById<TextView>(Resource.Id.pod_grid_ordered_header).Text = orderedLabel;
            FindViewById<TextView>(Resource.Id.pod_grid_actual_header).SetVisibility(showActualColumn);

            var rows = FindViewById<LinearLayout>(Resource.Id.pod_grid_rows);
            rows.RemoveAllViews();
            foreach (var item in lineItems)
            {
                var row = new TextView(Context)
                {
                    Text = showActualColumn
                        ? $"{item.DisplayName}  {item.OrderedQuantityTotal.Normalize()}  {item.ActualShipQuantityTotal.Normalize()}"
                        : $"{item.DisplayName}  {item.OrderedQuantityTotal.Normalize()}",
                    Enabled = !DisableClickability
                };
                rows.AddView(row);
            }
        }
    }
}
