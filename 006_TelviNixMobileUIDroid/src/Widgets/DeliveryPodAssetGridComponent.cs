using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// A grid of an order's line items: one row per item with its ordered quantity and, when shown,
    /// the actual quantity delivered (and the returns ordered and taken back, on a line with returns)
    /// and the line's difference reason. Tapping a row selects its line while editing is enabled.
    /// </summary>
    public class DeliveryPodAssetGridComponent : LinearLayout, IDeliveryPodAssetGridComponentAdapter
    {
        private List<OrderLineItem> lineItems = new List<OrderLineItem>();
        private bool showActualColumn = true;
        private bool showReasonCode;
        private string orderedLabel = LocalizableStrings.LabelOrdered;
        private Func<OrderLineItem, Task> lineItemSelected;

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

        public IEnumerable<OrderLineItem> LineItems
        {
            set
            {
                lineItems = value?.ToList() ?? new List<OrderLineItem>();
                ShowRows();
            }
        }

        public Func<OrderLineItem, Task> LineItemSelected { set => lineItemSelected = value; }

        public OrderLineItem SelectedLineItem { get; private set; }

        public void SelectLineItem(int position) => SelectedLineItem = lineItems.ElementAtOrDefault(position);

        public bool ShowReasonCode
        {
            set
            {
                showReasonCode = value;
                ShowRows();
            }
        }

        public Action<OrderLineItem> SetHardGoodsCompleted { set { } }

        public bool ShowPrices { set { } }

        public bool AlwaysShowPrices { set { } }

        public bool ShowPriceSubtotal { set { } }

        public bool ShowComments { set { } }

        public bool ShowShipTotalQuantities { set { } }

        public bool ShowReturnTotalQuantities { set { } }

        public bool ShowTotalPrices { set { } }

        public string OrderedShipTotal { set { } }

        public string ActualShipTotal { set { } }

        public string OrderedReturnTotal { set { } }

        public string ActualReturnTotal { set { } }

        public string OrderedTotalPrice { set { } }

        public string ActualTotalPrice { set { } }

        public Func<Task> OnPullDownGesture { set { } }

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
                          + (item.HasReturns ? $"  {LocalizableStrings.ModeReturn}: {item.OrderedReturnQuantity}  {item.ActualReturnQuantity}" : string.Empty)
                          + (showReasonCode && item.ReasonCode != null ? $"  {item.ReasonCode.Code}" : string.Empty)
                        : $"{item.DisplayName}  {item.OrderedQuantityTotal.Normalize()}",
                    Enabled = !DisableClickability
                };
                row.Click += async (_, _) =>
                {
                    if (EditEnabled && lineItemSelected != null)
                    {
                        SelectedLineItem = item;
                        await lineItemSelected(item);
                    }
                };
                rows.AddView(row);
            }
        }
    }
}
