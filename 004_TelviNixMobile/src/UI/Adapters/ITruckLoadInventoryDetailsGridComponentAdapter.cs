/*
 * Truck load inventory grid that receives its line items, and its tagged, hard goods, not-scanned
 * and grand totals as formatted strings.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ITruckLoadInventoryDetailsGridComponentAdapter
{
      IEnumerable<TruckLoadInventoryLineItem> LineItems { set; }
      string TotalTagged { set; }
      string TotalHardGoods { set; }
      string TotalNotScanned { set; }
      string GrandTotal { set; }
  }
