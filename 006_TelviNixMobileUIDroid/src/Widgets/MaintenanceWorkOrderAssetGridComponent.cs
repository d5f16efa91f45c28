using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Adapters;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// A work order's lines (service items and hard goods) with the ordered and actual quantities.
    /// Tapping a line opens it (or toggles it while lines are selected); a long press selects a
    /// service line, which the assets scanned next are serviced for; a long press on a hard good
    /// completes it as a swipe would.
    /// </summary>
    public class MaintenanceWorkOrderAssetGridComponent : LinearLayout, IMaintenanceWorkOrderAssetGridComponentAdapter
    {
        private List<OrderLineItem> lineItems = new List<OrderLineItem>();
        private Func<OrderLineItem, Task> lineItemSelected;
        private Func<OrderLineItem, Task> lineItemOnLongPress;
        private Action<OrderLineItem> setHardGoodsCompleted;
        private Action onSelectionChanged;
        private bool itemsSelectable = true;

        public MaintenanceWorkOrderAssetGridComponent(Context context) : this(context, null)
        {
        }

        public MaintenanceWorkOrderAssetGridComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.maintenance_work_order_grid, this, true);
            Lines.ItemClick += async (_, args) =>
            {
                // The list checks a tapped row itself; the selection is the controller's to change.
                Lines.SetItemChecked(args.Position, !Lines.IsItemChecked(args.Position));
                if (itemsSelectable)
                {
                    await lineItemSelected.SafeInvokeAsync(lineItems[args.Position]);
                }
            };
        }

        private ListView Lines => FindViewById<ListView>(Resource.Id.work_order_lines);

        public IEnumerable<OrderLineItem> LineItems
        {
            get => lineItems;
            set
            {
                lineItems = value?.ToList() ?? new List<OrderLineItem>();
                Lines.ClearChoices();
                Lines.Adapter = new StringAdapter((Activity)Context, lineItems.Select(l =>
                    $"{l.DisplayName}  {l.OrderedQuantityTotal.Normalize()}  {l.ActualShipQuantityTotal.Normalize()}").ToList());
                for (var i = 0; i < Lines.ChildCount; i++)
                {
                    var line = lineItems[i];
                    Lines.GetChildAt(i).LongClick += async (_, _) =>
                    {
                        if (line.IsHardGoodsLineItem && setHardGoodsCompleted != null)
                        {
                            setHardGoodsCompleted(line);
                        }
                        else if (itemsSelectable)
                        {
                            await lineItemOnLongPress.SafeInvokeAsync(line);
                        }
                    };
                }
            }
        }

        public Func<OrderLineItem, Task> LineItemSelected { set => lineItemSelected = value; }

        public Action<OrderLineItem> SetHardGoodsCompleted { set => setHardGoodsCompleted = value; }

        public Func<OrderLineItem, Task> LineItemOnLongPress { set => lineItemOnLongPress = value; }

        public Func<Task> OnPullDownGesture { set { } }

        public Action OnSelectionChanged { set => onSelectionChanged = value; }

        public List<OrderLineItem> SelectedOrderLineItems =>
            lineItems.Where((_, i) => Lines.IsItemChecked(i)).ToList();

        public void SelectLineItem(int position) => Lines.SetItemChecked(position, true);

        public void UnselectLineItem(int position) => Lines.SetItemChecked(position, false);

        public void DeselectAll()
        {
            Lines.ClearChoices();
            onSelectionChanged?.Invoke();
        }

        public bool ItemsSelectable { set => itemsSelectable = value; }

        public bool ShowPrices { set { } }

        public bool AlwaysShowPrices { set { } }

        public bool ShowPriceSubtotal { set { } }

        public bool ShowShipTotalQuantities { set { } }

        public bool ShowTotalPrices { set { } }

        public string OrderedTotalPrice { set { } }

        public string ActualTotalPrice { set { } }
    }
}
