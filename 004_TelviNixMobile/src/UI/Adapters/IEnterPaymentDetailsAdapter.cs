/*
 * A payment details modal that combines an amount component, a payment method search, notes, and a
 * check number input that can be hidden.
 */
namespace TelviNix.Mobile.UI.Adapters
{
	public interface IEnterPaymentDetailsAdapter: IModalAdapter
    {
        ICollectMonetaryAmountComponentAdapter AmountComponent { get; }

        ISearchableRowComponentAdapter PaymentMethodSearch { get; }

        Input<string> CheckNumber { set; }

        bool ShowCheckNumber { set; }

        Input<string> Notes { set; }
    }
}
