/*
 * Grid contract filled by its owner: line items and the four totals arrive as ready-made strings,
 * and a tapped row goes back through an async callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface ITruckLoadInventorySummaryGridComponentAdapter
    {
        IEnumerable<TruckLoadInventoryLineItem> LineItems { set; }
        Func<TruckLoadInventoryLineItem, Task> LineItemSelected { set; }
        
        string TotalTagged { set; }
        string TotalHardGoods { set; }
        string TotalNotScanned { set; }
        string GrandTotal { set; }
    }
}
