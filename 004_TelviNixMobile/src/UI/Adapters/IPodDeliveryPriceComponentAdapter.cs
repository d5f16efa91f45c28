/*
 * Delivery price component that shows the total, subtotal and tax as display strings, with a
 * visibility flag for totals.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IPodDeliveryPriceComponentAdapter
{
    bool ShowTotalPrices { set; }
    string TotalPriceDisplay { set; }
    string SubtotalPriceDisplay { set; }
    string TotalTaxDisplay { set; }
}
