using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Modal for one payment of a delivery: its amount in one of the payment currencies, its method,
/// the check number of a check, and notes. Done returns the payment (new, or the given one
/// edited) and is enabled once the amount is above zero and a method is chosen; Cancel returns none.
/// </summary>
public class EnterPaymentDetailsController : BaseModalController<IEnterPaymentDetailsAdapter, EnterPaymentDetailsController>
{
    private readonly Payment payment;
    private CollectMonetaryAmountComponentController amountController;
    private PaymentMethod? paymentMethod;
    private Input<string> checkNumberInput;
    private Input<string> notesInput;

    public EnterPaymentDetailsController(IEnterPaymentDetailsAdapter adapter, Payment payment) : base(adapter)
    {
        this.payment = payment;
    }

    public static void Create(IEnterPaymentDetailsAdapter adapter, Payment payment) => _ = new EnterPaymentDetailsController(adapter, payment);

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.ViewTitle = LocalizableStrings.ViewTitlePaymentDetails;
        amountController = new CollectMonetaryAmountComponentController(Adapter.AmountComponent, Adapter,
            CurrencyConfiguration.PaymentCurrencies, _ => Validate());
        amountController.Initialize(payment?.MonetaryAmount?.Value, payment?.MonetaryAmount?.Currency);

        var methodRow = new SearchableRowComponentController<PaymentMethodSelection>(Adapter.PaymentMethodSearch, Adapter,
            SearchOptions.PaymentMethods(), new SearchableRowConfig<PaymentMethodSelection>
            {
                SelectedAction = (selection, _) => PaymentMethodSelected(selection?.PaymentMethod)
            });
        methodRow.Initialize();

        checkNumberInput = new Input<string>(payment?.CheckNumber);
        notesInput = new Input<string>(payment?.Notes);
        Adapter.CheckNumber = checkNumberInput;
        Adapter.Notes = notesInput;
        Adapter.Done = Done;
        Adapter.Cancel = Cancel;

        if (payment != null)
        {
            methodRow.DisplayText = new PaymentMethodSelection(payment.PaymentMethod).ItemDisplayName;
        }

        PaymentMethodSelected(payment?.PaymentMethod);
    }

    private void PaymentMethodSelected(PaymentMethod? method)
    {
        paymentMethod = method;
        Adapter.ShowCheckNumber = method == PaymentMethod.Check;
        Validate();
    }

    private void Validate()
    {
        Adapter.EnableDone = paymentMethod.HasValue && !amountController.IsMissingData;
    }

    private void Done()
    {
        Adapter.DismissKeyboard();
        Adapter.SuccessAndDismiss(new Payment
        {
            PaymentMethod = paymentMethod.Value,
            MonetaryAmount = amountController.Amount,
            // A number typed before the method changed to cash is not kept.
            CheckNumber = paymentMethod == PaymentMethod.Check ? checkNumberInput.Value : null,
            Notes = notesInput.Value
        });
    }

    private void Cancel()
    {
        Adapter.DismissKeyboard();
        Adapter.CancelAndDismiss();
    }
}
