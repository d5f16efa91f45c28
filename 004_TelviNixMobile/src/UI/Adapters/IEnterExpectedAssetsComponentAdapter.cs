/*
 * An expected asset list with summary rows above the line items. The controller can add menu
 * entries, scroll to a line by position, and wire scan, key-in and line selection.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterExpectedAssetsComponentAdapter
    {
        IEnumerable<IValueRow> SummaryRows { set; }

        List<IExpectedAssetsLineItem> LineItems { set; }

        Func<IExpectedAssetsLineItem, Task> LineItemSelected { set; }

        void AddMenuItem(string title, Func<Task> func);

        void ScrollToPosition(int position);

        Func<Task> Scan { set; }

        Func<Task> KeyIn { set; }

        string QuantityDescription { set; }
    }
}
