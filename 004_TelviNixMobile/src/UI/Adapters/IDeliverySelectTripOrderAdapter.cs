/*
 * A trip order picker for deliveries, built on the generic select-trip-order adapter typed to
 * Order. It adds status filters, sort choices, manual order entry and order cancellation.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Adapters
{
	public interface IDeliverySelectTripOrderAdapter : IBaseSelectTripOrderAdapter<Order>
	{
		Func<Task> ManuallyEnterOrder { set; }

        Action ShowUndeliveredOrders { set; }

        Action ShowDeliveredOrders { set; }

        Action ShowCancelledOrders { set; }

        OrderStatusOption StatusMenuOption { set; }

        Action SortByDefault { set; }

        Action SortByDistance { set; }

		(bool, Func<Task>) CancelOrder { set; }

		/// <summary>
		/// Tells the view which sort option is active, apart from the SortBy handlers the view
		/// invokes.
		/// </summary>
		void CurrentSortOptionChangedTo(PodSortOptions sort);
	}
}
