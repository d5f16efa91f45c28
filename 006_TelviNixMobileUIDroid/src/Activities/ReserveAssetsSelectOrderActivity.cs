using Android.App;
using Android.OS;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Droid.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    /// <summary>
    /// The order that assets are reserved for: the location and trip, the trip's orders (tapping one
    /// chooses it) with its lines and notes.
    /// </summary>
    [Activity]
    public class ReserveAssetsSelectOrderActivity : BaseActionActivity, IReserveAssetsSelectOrderAdapter
    {
        private List<TripOrderInfo> orders = new List<TripOrderInfo>();
        private Action<Order> orderSelected;
        private Func<Order, List<OrderLineItem>> getOrderDetails;
        private Func<string, string, Task> openNotesScreen;
        private bool autoExpandOrderItems;
        private Order selectedOrder;

        private ListView OrderList => FindViewById<ListView>(Resource.Id.reserve_orders);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.reserve_assets_select_order);
            OrderList.ChoiceMode = ChoiceMode.Single;
            OrderList.ItemClick += (_, args) =>
            {
                selectedOrder = orders[args.Position].ToOrder();
                orderSelected?.Invoke(selectedOrder);
                ShowSelectedOrder();
            };
            var notes = FindViewById<Button>(Resource.Id.reserve_order_notes);
            notes.Text = LocalizableStrings.ButtonNotes;
            notes.Click += async (_, _) => await (openNotesScreen?.Invoke(LocalizableStrings.ButtonNotes, selectedOrder?.OrderCommentsToDisplay) ?? Task.CompletedTask);

            ReserveAssetsSelectOrderController.Create(this);
        }

        /// <summary>
        /// The chosen order's lines show when the device expands them; its notes when it has any.
        /// </summary>
        private void ShowSelectedOrder()
        {
            var lines = autoExpandOrderItems && selectedOrder != null ? getOrderDetails?.Invoke(selectedOrder) : null;
            FindViewById<TextView>(Resource.Id.reserve_order_details).SetTextAndVisibility(lines.HasItems() ? string.Join("\n", lines.Select(l => l.DisplayName)) : null);
            FindViewById(Resource.Id.reserve_order_notes).SetVisibility(selectedOrder?.OrderCommentsToDisplay.HasValue() == true);
        }

        public ISearchableRowComponentAdapter LocationSearch => FindViewById<SearchableRowComponent>(Resource.Id.reserve_location);

        public ISearchableRowComponentAdapter TripSearch => FindViewById<SearchableRowComponent>(Resource.Id.reserve_trip);

        public List<TripOrderInfo> Orders
        {
            set
            {
                orders = value ?? new List<TripOrderInfo>();
                OrderList.Adapter = new StringAdapter(this, orders.Select(o => $"{o.OrderNumber} {o.HolderName ?? o.DestLocationName}".Trim()).ToList());
            }
        }

        public string SelectedOrderNumber
        {
            set
            {
                var position = orders.FindIndex(o => o.OrderNumber == value);
                if (position >= 0)
                {
                    OrderList.SetItemChecked(position, true);
                    selectedOrder = orders[position].ToOrder();
                }

                ShowSelectedOrder();
            }
        }

        public Action<Order> OrderSelected
        {
            set => orderSelected = value;
        }

        public bool AutoExpandOrderItems
        {
            set => autoExpandOrderItems = value;
        }

        public Func<Order, List<OrderLineItem>> GetOrderDetails
        {
            set => getOrderDetails = value;
        }

        public Func<string, string, Task> OpenNotesScreen
        {
            set => openNotesScreen = value;
        }
    }
}
