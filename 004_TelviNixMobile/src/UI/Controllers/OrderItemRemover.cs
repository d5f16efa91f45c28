/*
 * After the user confirms, removes every return quantity from an order being created, and drops
 * any line left with nothing to ship or return.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers;

public static class OrderItemRemover
{
    public static async Task<bool> RemoveAllReturns(IAdapter adapter, ICreateOrderAction action)
    {
        var removeItems = await adapter.ConfirmAsync(
            LocalizableStrings.RemoveOrderItemsTitle, 
            LocalizableStrings.RemoveOrderItemsMessage,
            LocalizableStrings.Yes, 
            LocalizableStrings.No);

        if (removeItems)
        {
            // The event is recorded only when the user confirms, before any items change.
            IoC.Resolve<IEventTracker>().TrackEvent("Removed Return Items - Create Order");
            
            foreach (var orderItem in action.OrderItems)
            {
                // Every return quantity is zeroed first, so the filter below removes exactly the
                // lines that shipped nothing. For example, ship 0 / return 2 is removed, while
                // ship 3 / return 1 stays as ship 3 / return 0.
                orderItem.ReturnQuantity = 0;
            }
            action.OrderItems.RemoveAll(oi => oi.ShipQuantity == decimal.Zero && oi.ReturnQuantity == 0);
            action.ReturnAllHolder = null;
        }
        else
        {
            // Declining leaves the items and ReturnAllHolder as they were, and tells the caller
            // that nothing was removed.
            return false;
        }

        return true;
    }
}
