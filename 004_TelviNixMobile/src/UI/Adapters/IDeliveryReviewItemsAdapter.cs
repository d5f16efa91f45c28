/*
 * A modal for reviewing entered items with multi-select, a context menu and an optional scan
 * toolbar. Its totals use the same split as the delivery list, decimal for ship and integer for
 * return.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDeliveryReviewItemsAdapter : IModalAdapter
    {
        IContextMenuComponentAdapter ContextMenuComponent { get; }

        List<IEnteredItem> EnteredItems { set; }

        void DeselectAllItems();

        IEnumerable<IEnteredItem> SelectedItems { get; }

        /// <summary>
        /// ItemSelected carries no arguments, so its handler reads SelectedItems to learn the
        /// current selection.
        /// </summary>
        Action ItemSelected { set; }

        decimal TotalShipQuantity { set; }

        int TotalReturnQuantity { set; }

        void SelectEntry(int position);

        bool ScanToolBarVisible { set; }

        Func<Task> Scan { set; }

        EnteredItemFormatter EnteredItemFormatter { set; }
    }
}
