/*
 * Proof-of-delivery review screen with summary and asset grid components; prices are either shown
 * as three formatted strings or hidden.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IReviewPodDeliveryAdapter : IActionAdapter
{
    IOrderReviewSummaryComponentAdapter SummaryComponent { get; }
    IDeliveryPodAssetGridComponentAdapter AssetGridComponent { get; }
    void ShowPrices(string totalPrice, string subTotal, string totalTax);
    void HidePrices();
}
