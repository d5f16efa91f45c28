/*
 * Component for overriding a unit price, with an amount input and a note about the original price.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IOverrideUnitPriceComponentAdapter
{
    ICollectMonetaryAmountComponentAdapter? AmountComponent { get; }
    string? OriginalUnitPriceNote { set; }
}
