/*
 * Contract for the order-selection screen: the caller pushes data and warning text in and assigns
 * the callbacks the screen invokes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface ISelectOrderAdapter : IActionAdapter
    {
        // Inventory Location Label
        string InventoryLocation { set; }
        ISearchableRowComponentAdapter TripSearch { get; }
        List<Order> Orders { set; }
        Func<Task> ManuallyEnterOrder { set; }

        Action<Order> OrderSelected { set; }
        Func<Task> Scan { set; }
        Order SelectedOrder { set; }
        string WarningMessage { set; }

        /// <summary>
        /// The screen calls this with an int and gets back the order line items to display.
        /// </summary>
        Func<int, List<OrderLineItem>> GetOrderDetails { set; }
    }
}
