/*
 * Resolves the text that replaces each template tag on a recent-payments receipt. When a tag is
 * filled for one payment item, payment-specific tags read that payment's fields. Otherwise a
 * shared common source is tried first, then the three totals tags are summed over the selected
 * payments. Any remaining tag falls back to its own literal text.
 */
using TelviNix.Mobile.Infrastructure.Printing.Templates;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.RecentPayments
{
    public class RecentPaymentsTagValueRetriever : ITagValueRetriever<RecentPaymentsAction>
    {
        private readonly CommonTagValueSource<RecentPaymentsAction> commonTagValueSource;
        
        public RecentPaymentsTagValueRetriever(CommonTagValueSource<RecentPaymentsAction> commonTagValueSource)
        {
            this.commonTagValueSource = commonTagValueSource;
        }
        
        public string GetTagValue<T>(ITemplateTag templateTag, RecentPaymentsAction action, T? context)
        {
            if (templateTag is null) 
                return string.Empty;
            // No item context means a document-level tag, such as a header field or a total.
            if (context is null) 
                return GetTagValue(templateTag, action);

            // Only a CompletedPayment context is understood. A context of any other type is
            // handled as if there were none.
            if (context is CompletedPayment completedPayment)
                return GetCompletedPaymentTagValue(templateTag, action, completedPayment);
            
            return GetTagValue(templateTag, action);
        }
        
        private static string GetCompletedPaymentTagValue(ITemplateTag templateTag, RecentPaymentsAction action, CompletedPayment completedPayment)
        {
            if (templateTag is null || action is null)
                return string.Empty;

            switch (templateTag.TagType)
            {
                case TemplateTagTypes.PaymentMethod:
                    return completedPayment.PaymentMethodAsString;
                case TemplateTagTypes.PaymentMethodDetailed:
                    return completedPayment.PaymentMethodFormatted;
                case TemplateTagTypes.PaymentAmount:
                    // With no currency the amount is shown in the bare format rather than with its
                    // currency.
                    return completedPayment.MonetaryAmount.Currency is null
                        ? completedPayment.MonetaryAmount.DisplayValueNoCurrency
                        : completedPayment.MonetaryAmount.DisplayValueWithCurrency;
                case TemplateTagTypes.PaymentCheckNumber:
                    return completedPayment.CheckNumber;
                case TemplateTagTypes.PaymentNotes:
                    return completedPayment.Notes;
                case TemplateTagTypes.HolderName:
                    return completedPayment.HolderName;
                case TemplateTagTypes.HolderStr:
                    return completedPayment.HolderStr;
                case TemplateTagTypes.Invoice:
                    return completedPayment.OrderNumber;
                case TemplateTagTypes.TripNumber:
                    return completedPayment.TripNumber;
            }

            // Any tag that is not a payment field prints its literal text here, because the common
            // source and the totals are not consulted inside a payment item.
            return templateTag.TextToPrint;
        }
        
        public string GetTagValue(ITemplateTag templateTag, RecentPaymentsAction action)
        {
            if (templateTag is null || action is null)
                return string.Empty;

            // The shared source takes precedence, so a tag it resolves never reaches the totals
            // switch below.
            if (commonTagValueSource.TryGetTagValue(templateTag, action, out var tagValue))
                return tagValue;
            
            switch (templateTag.TagType)
            {
                //////////////
                // PAYMENTS //
                //////////////
                case TemplateTagTypes.CompletedPaymentsGrandTotal:
                    // Sums the Amount of every selected payment, for example 10.00 plus 5.50 gives
                    // 15.50. With no payments the result is 0, which is still formatted.
                    return GetMonetaryDisplayFor(action.SelectedPayments?.Sum(p => p.Amount) ?? 0, action);
                case TemplateTagTypes.CompletedCashPaymentsTotal:
                    // Only Cash payments count. With 10.00 in cash and 5.50 by check this gives
                    // 10.00.
                    return GetMonetaryDisplayFor(action.SelectedPayments?.Where(p => p.PaymentMethod == PaymentMethod.Cash).Sum(p => p.Amount) ?? 0, action);
                case TemplateTagTypes.CompletedCheckPaymentsTotal:
                    return GetMonetaryDisplayFor(action.SelectedPayments?.Where(p => p.PaymentMethod == PaymentMethod.Check).Sum(p => p.Amount) ?? 0, action);
  
                default:
                    return templateTag.TextToPrint;
            }
        }

        private static string GetMonetaryDisplayFor(decimal amount, RecentPaymentsAction action)
        {
            // The currency comes from the first selected payment alone and is applied to the whole
            // total. With no payments it is null and the bare format is used.
            var currency = action.SelectedPayments?
                .FirstOrDefault()?
                .MonetaryAmount?.Currency;

            var monetaryAmount = new MonetaryAmount
            {
                Currency = currency,
                Value = amount
            };

            return currency is null
                ? monetaryAmount.DisplayValueNoCurrency
                : monetaryAmount.DisplayValueWithCurrency;
        }
    }
}
