using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The delivery's order: the trip, its orders (tapping one chooses it) with the chosen order's
    /// lines, and the order found by a scan or entered by hand.
    /// </summary>
    [Activity]
    public class SelectOrderActivity : BaseActionActivity, ISelectOrderAdapter
    {
        private List<Order> orders = new List<Order>();
        private Action<Order> orderSelected;
        private Func<Task> scan;
        private Func<Task> manuallyEnterOrder;
        private Func<int, List<OrderLineItem>> getOrderDetails;

        private ListView OrderList => FindViewById<ListView>(Resource.Id.select_order_orders);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_order);

            OrderList.ChoiceMode = ChoiceMode.Single;
            OrderList.ItemClick += (_, args) => orderSelected?.Invoke(orders[args.Position]);
            var scanButton = FindViewById<Button>(Resource.Id.select_order_scan);
            scanButton.Text = LocalizableStrings.LabelScan;
            scanButton.Click += async (_, _) => await scan.SafeInvokeAsync();
            var manualButton = FindViewById<Button>(Resource.Id.select_order_manual);
            manualButton.Text = LocalizableStrings.ViewTitleManualOrderEntry;
            manualButton.Click += async (_, _) => await manuallyEnterOrder.SafeInvokeAsync();

            SelectOrderController.Create(this);
        }

        public string InventoryLocation
        {
            set => FindViewById<TextView>(Resource.Id.select_order_location).SetTextAndVisibility(value.HasValue() ? $"{LocalizableStrings.LabelLocation}: {value}" : null);
        }

        public ISearchableRowComponentAdapter TripSearch => FindViewById<SearchableRowComponent>(Resource.Id.select_order_trip);

        public List<Order> Orders
        {
            set
            {
                orders = value?.Where(o => o != null).ToList() ?? new List<Order>();
                OrderList.Adapter = new StringAdapter(this, orders.Select(o => $"{o.OrderNumber} {o.HolderName}".Trim()).ToList());
            }
        }

        public Func<Task> ManuallyEnterOrder
        {
            set => manuallyEnterOrder = value;
        }

        public Action<Order> OrderSelected
        {
            set => orderSelected = value;
        }

        public Func<Task> Scan
        {
            set => scan = value;
        }

        /// <summary>
        /// The chosen order is checked in the list (found by its id, as a reloaded trip lists it anew; none where it is not
        /// listed), with its lines below when they are shown.
        /// </summary>
        public Order SelectedOrder
        {
            set
            {
                var position = orders.FindIndex(o => o.Id == value?.Id);
                if (position >= 0)
                {
                    OrderList.SetItemChecked(position, true);
                }
                else
                {
                    OrderList.ClearChoices();
                }

                var lines = value == null ? null : getOrderDetails?.Invoke(value.Id);
                FindViewById<TextView>(Resource.Id.select_order_details).SetTextAndVisibility(
                    lines.HasItems() ? string.Join("\n", lines.Select(l => l.DisplayName)) : null);
            }
        }

        public string WarningMessage
        {
            set => FindViewById<TextView>(Resource.Id.select_order_warning).SetTextAndVisibility(value);
        }

        public Func<int, List<OrderLineItem>> GetOrderDetails
        {
            set => getOrderDetails = value;
        }
    }
}
