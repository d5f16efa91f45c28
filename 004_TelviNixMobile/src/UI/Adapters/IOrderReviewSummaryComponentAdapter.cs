/*
 * Review summary component showing the holder name and order number, plus a flag for whether to
 * show the customer.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IOrderReviewSummaryComponentAdapter
{
    string? HolderFullName { set; }
    string? OrderNumber { set; }
    bool ShowCustomer { set; }
}
