/*
 * Shows cash and check payment subtotals and a grand total for the payments selected on the
 * current action. Each cash or check section is shown only when it has at least one payment. Each
 * total sums Amount and takes the currency of the first payment in its group.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers;

public class ReviewPaymentTotalsController : BaseActionController<IReviewPaymentTotalsAdapter, RecentPaymentsAction, ReviewPaymentTotalsController>
{
    public ReviewPaymentTotalsController(IReviewPaymentTotalsAdapter adapter)
        : base(adapter)
    {
    }

    /// <summary>
    /// At least one selected payment is required, because First() throws on an empty sequence. The
    /// grand total sums every selected payment, not only cash and check. For example, cash of 10
    /// and 15 with a check of 20 gives subtotals of 25 and 20 and a grand total of 45.
    /// </summary>
    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        BindCashPayments();
        BindCheckPayments();

        var monetaryAmount = new MonetaryAmount
        {
            Value = Action.SelectedPayments.Sum(p => p.Amount),
            Currency = Action.SelectedPayments.First().MonetaryAmount.Currency
        };

        var grandTotal = monetaryAmount.DisplayValueWithCurrency;
        Adapter.GrandTotal = grandTotal;
    }

    /// <summary>
    /// The section is hidden when there are no cash payments, so First() is only reached for a
    /// non-empty list.
    /// </summary>
    void BindCashPayments()
    {
        var cashPayments = Action.SelectedPayments.Where(p => p.PaymentMethod == PaymentMethod.Cash).ToList();
        if (cashPayments.Any())
        {
            Adapter.ShowCash = true;

            var cashTotalValue = cashPayments.Sum(p => p.Amount);
            var monetaryAmount = new MonetaryAmount
            {
                Value = cashTotalValue,
                Currency = cashPayments.First().MonetaryAmount.Currency
            };

            var cashTotal = monetaryAmount.DisplayValueWithCurrency;
            Adapter.CashPayments = cashPayments;
            Adapter.CashTotal = cashTotal;
        }
        else
        {
            Adapter.ShowCash = false;
        }
    }

    /// <summary>
    /// Mirrors the cash binding for payments whose method is Check.
    /// </summary>
    void BindCheckPayments()
    {
        var checkPayments = Action.SelectedPayments.Where(p => p.PaymentMethod == PaymentMethod.Check).ToList();
        if (checkPayments.Any())
        {
            Adapter.ShowCheck = true;

            var checkTotalValue = checkPayments.Sum(p => p.Amount);
            var monetaryAmount = new MonetaryAmount
            {
                Value = checkTotalValue,
                Currency = checkPayments.First().MonetaryAmount.Currency
            };

            var checkTotal = monetaryAmount.DisplayValueWithCurrency;
            Adapter.CheckPayments = checkPayments;
            Adapter.CheckTotal = checkTotal;
        }
        else
        {
            Adapter.ShowCheck = false;
        }
    }
}
