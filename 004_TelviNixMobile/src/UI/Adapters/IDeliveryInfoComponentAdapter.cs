/*
 * A delivery info form that both the order-info modal and the delivery-info screen expose. It
 * offers truck, customer and trip search rows plus order number, purchase order and notes inputs,
 * with truck and trip rows that can be hidden.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDeliveryInfoComponentAdapter
    {
        ISearchableRowComponentAdapter TruckSearch { get; }

        ISearchableRowComponentAdapter CustomerSearch { get; }

        ISearchableRowComponentAdapter TripSearch { get; }

        Input<ScannedItem> OrderNumberInput { set; }
        
        string OrderNumber { set; }

        Input<string> PurchaseOrderInput { set; }

        Input<string> NotesInput { set; }

        Func<Task> Scan { set; }

        bool ShowTruck { set; }

        bool ShowTrip { set; }

        /// <summary>
        /// The view calls this with the order-number text and a bool, and the controller that
        /// assigns it decides what the flag means.
        /// </summary>
        Action<string, bool> ValidateOrderNumber { set; }

        string WarningMessage { set; }

        bool OrderNumberRequired { set; }

        /// <summary>
        /// The checkbox's visibility, its value and its change callback are three separate members,
        /// so setting ShowPrices from code is distinct from the user toggling it.
        /// </summary>
        bool IsShowPricesCheckBoxVisible { set; }

        bool ShowPrices { set; }

        Action<bool> ShowPricesChanged { set; }
    }
}
