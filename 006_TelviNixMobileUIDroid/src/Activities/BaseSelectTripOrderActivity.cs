using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// Base of the steps that choose a trip and then one of its orders: the trip row, a scan button,
    /// the trip's orders (tapping one chooses it) and the chosen order's lines where the device
    /// config shows them.
    /// </summary>
    public abstract class BaseSelectTripOrderActivity<TOrder> : BaseActionActivity, IBaseSelectTripOrderAdapter<TOrder>
        where TOrder : BaseOrder
    {
        private List<TOrder> orders = new List<TOrder>();
        private Action<TOrder> orderSelected;
        private Func<TOrder, List<OrderLineItem>> getOrderDetails;
        private Func<Task> scan;
        private Func<string, string, Task> openNotesScreen;
        private TOrder shown;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.select_trip_order);
            SetupActionBar(true);
            FindViewById<Button>(Resource.Id.trip_order_scan).Click += async (_, _) => await (scan?.Invoke() ?? Task.CompletedTask);
            FindViewById<Button>(Resource.Id.trip_order_notes).Click += async (_, _) =>
                await (openNotesScreen?.Invoke(LocalizableStrings.LabelNotes, shown?.OrderCommentsToDisplay) ?? Task.CompletedTask);
            FindViewById<ListView>(Resource.Id.trip_order_orders).ItemClick += (_, args) =>
            {
                if (args.Position < orders.Count)
                {
                    ShowDetails(orders[args.Position]);
                    orderSelected?.Invoke(orders[args.Position]);
                }
            };
        }

        /// <summary>
        /// Shows the order's lines (where the controller gives them) and its notes button when it has notes.
        /// </summary>
        private void ShowDetails(TOrder order)
        {
            shown = order;
            FindViewById<TextView>(Resource.Id.trip_order_details).SetTextAndVisibility(order == null || getOrderDetails == null
                ? null
                : string.Join("\n", getOrderDetails(order)?.Select(l => l.DisplayName) ?? []));
            FindViewById<Button>(Resource.Id.trip_order_notes).SetVisibility(order?.OrderCommentsToDisplay.HasValue() == true);
        }

        public string LocationLabel { set => FindViewById<TextView>(Resource.Id.trip_order_location_label).Text = value; }

        public string Location { set => FindViewById<TextView>(Resource.Id.trip_order_location).Text = value; }

        public ISearchableRowComponentAdapter TripSearch => FindViewById<SearchableRowComponent>(Resource.Id.trip_order_trip);

        public List<TOrder> Orders
        {
            set
            {
                orders = value ?? new List<TOrder>();
                FindViewById<ListView>(Resource.Id.trip_order_orders).Adapter = new StringAdapter(this,
                    orders.Select(o => o.HolderName.HasValue() ? $"{o.OrderNumber} {o.HolderName}" : o.OrderNumber).ToList());
            }
        }

        public Action<TOrder> OrderSelected { set => orderSelected = value; }

        public Func<Task> Scan
        {
            set
            {
                scan = value;
                FindViewById<Button>(Resource.Id.trip_order_scan).SetVisibility(value != null);
            }
        }

        public TOrder SelectedOrder
        {
            set
            {
                FindViewById<ListView>(Resource.Id.trip_order_orders).SetItemChecked(orders.IndexOf(value), value != null);
                ShowDetails(value);
            }
        }

        public Func<TOrder, List<OrderLineItem>> GetOrderDetails { set => getOrderDetails = value; }

        public Func<string, string, Task> OpenNotesScreen { set => openNotesScreen = value; }

        public string ErrorMessage { set => FindViewById<TextView>(Resource.Id.trip_order_error).SetTextAndVisibility(value); }
    }
}
