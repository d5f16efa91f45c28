/*
 * A grid of order line items used by the enter-assets, items-not-matching and POD confirm screens.
 * The controller pushes the items, visibility flags and preformatted totals. The view calls back
 * on line selection, on hard goods being completed, and on a pull-down gesture.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDeliveryPodAssetGridComponentAdapter
    {
        IEnumerable<OrderLineItem> LineItems { set; }

        Func<OrderLineItem, Task> LineItemSelected { set; }

        Action<OrderLineItem> SetHardGoodsCompleted { set; }

        /// <summary>
        /// SelectedLineItem is read-only, and SelectLineItem takes a position in the LineItems
        /// sequence last set.
        /// </summary>
        OrderLineItem SelectedLineItem { get; }

        void SelectLineItem(int position);

        bool EditEnabled { set; }
        
        bool ShowReasonCode { set; }

        bool ShowActualColumn { set; }

        bool ShowPrices { set; }

        bool AlwaysShowPrices { set; }            

        bool ShowPriceSubtotal { set; }
        
        bool ShowComments { set; }

        bool ShowShipTotalQuantities { set; }

        bool ShowReturnTotalQuantities { set; }

        bool ShowTotalPrices { set; }

        /// <summary>
        /// All totals arrive as strings, so the caller formats quantities and prices before setting
        /// them.
        /// </summary>
        string OrderedShipTotal { set; }

        string ActualShipTotal { set; }

        string OrderedReturnTotal { set; }

        string ActualReturnTotal { set; }

        string OrderedTotalPrice { set; }

        string ActualTotalPrice { set; }

        Func<Task> OnPullDownGesture { set; }
    }
}
