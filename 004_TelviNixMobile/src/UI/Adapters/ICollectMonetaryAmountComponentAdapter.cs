/*
 * Component for entering a monetary amount along with a currency, which can be made read-only.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ICollectMonetaryAmountComponentAdapter
{
    Input<string> Value { set; }
    Func<Task> CurrencyClicked { set; }
    string CurrencyFormatted { set; }
    bool IsCurrencyReadOnly { set; }
    string Placeholder { set; }
}
