/*
 * Write-only view contract taking a holder's full name and order number.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public interface IPodDeliverySummaryComponentAdapter
    {
        string HolderFullName { set; }
        string OrderNumber { set; }
    }
}
