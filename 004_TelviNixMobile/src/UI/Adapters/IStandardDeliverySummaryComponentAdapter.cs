/*
 * Standard delivery summary showing ship and return counts, CustomerMId, the order number and a
 * ships visibility flag.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IStandardDeliverySummaryComponentAdapter
{
    string ShipCount { set; }
    string ReturnCount { set; }
    string CustomerMId { set; }
    string OrderNumber { set; }
    bool ShowShips { set; }
}
