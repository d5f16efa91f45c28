/*
 * Standard delivery review screen made of a summary component and a purchase order string.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IReviewStandardDeliveryAdapter : IActionAdapter
{
    IStandardDeliverySummaryComponentAdapter SummaryComponent { get; }
    string PurchaseOrder { set; }
}
