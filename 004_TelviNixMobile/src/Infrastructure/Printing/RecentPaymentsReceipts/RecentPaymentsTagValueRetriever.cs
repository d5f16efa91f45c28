/*
 * Turns receipt template tags into printable text for a recent-payments receipt. The constructor
 * captures the authentication session and tries once to load the logo for the session's default
 * location as base64 text. The generic GetTagValue sends a CompletedPayment context to the
 * per-payment fields. Any other context, or none, goes to the action-level values: date, driver,
 * section totals, spacing and logo. Totals are formatted with the currency of the first selected
 * payment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.ReceiptFont;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.ReceiptFont.ReceiptFunctions;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.Managers.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.RecentPaymentsReceipts
{
    public class RecentPaymentsTagValueRetriever
    {
        private readonly string logoBase64;
        private readonly AuthenticationSession authenticationSession;

        public RecentPaymentsTagValueRetriever(
            IPreferencesManager preferencesManager,
            ReceiptLogoRepository receiptLogoRepository,
            IEventTracker eventTracker)
        {
            authenticationSession = preferencesManager.AuthenticationSession;
            
            // A null default location falls back to the default value of its type, so the lookup
            // still runs.
            var locationId = authenticationSession.DefaultLocationTId ?? default;
            try
            {
                // The null-conditional means a location with no logo record leaves logoBase64
                // null.
                logoBase64 = receiptLogoRepository.GetForLocation(locationId)?.ConvertedLogoBase64;
            }
            catch (Exception ex)
            {
                // The exception is tracked and not rethrown, so construction succeeds and Logo
                // tags later get a null value.
                eventTracker.TrackException(ex, new Dictionary<string, string>
                {
                    { "locationId", locationId.ToString() }
                });
            }
        }

        public string GetTagValue<T>(ITemplateTag templateTag, RecentPaymentsAction action, T context)
        {
            if (templateTag == null)
            {
                return string.Empty;
            }

            if (context == null)
            {
                // With no context there is nothing per-payment to read, so the action-level value
                // is used.
                return GetTagValue(templateTag, action);
            }

            switch (context)
            {
                // A type pattern never matches null, so completedPayment is non-null inside
                // GetCompletedPaymentTagValue.
                case CompletedPayment completedPayment:
                    return GetCompletedPaymentTagValue(templateTag, action, completedPayment);
                default:
                    return GetTagValue(templateTag, action);
            }
        }

        private string GetCompletedPaymentTagValue(ITemplateTag templateTag, RecentPaymentsAction action, CompletedPayment completedPayment)
        {
            if (templateTag == null || action == null)
            {
                return string.Empty;
            }
            
            switch (templateTag.TagType)
            {
                case TemplateTagTypes.PaymentMethod:
                    return completedPayment.PaymentMethodAsString;
                case TemplateTagTypes.PaymentMethodDetailed:
                    return completedPayment.PaymentMethodFormatted;
                case TemplateTagTypes.PaymentAmount:
                    // The payment's own currency decides the format: with none, only the number is
                    // shown.
                    return completedPayment.MonetaryAmount.Currency == null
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
                default:
                    // Tags without a per-payment meaning print the literal text stored on the
                    // template tag.
                    return templateTag.TextToPrint;
            }
        }

        public string GetTagValue(ITemplateTag templateTag, RecentPaymentsAction action)
        {
            if (templateTag == null || action == null)
            {
                return string.Empty;
            }
            
            switch (templateTag.TagType)
            {
                case TemplateTagTypes.CurrentDate:
                    // Uses the device's local time and the current culture's short date and time
                    // formats.
                    var now = DateTime.Now;
                    return $"{now.ToShortDateString()} {now.ToShortTimeString()}";
                case TemplateTagTypes.DriverName:
                    return authenticationSession.UserDisplayName;
                case TemplateTagTypes.CompletedPaymentsGrandTotal:
                    // A null SelectedPayments gives zero, and so does an empty list. Payments of
                    // 10.00 and 5.50 give 15.50 before formatting.
                    var grandTotal = action.SelectedPayments?.Sum(p => p.Amount) ?? decimal.Zero;
                    return GetMonetaryDisplayFor(grandTotal, action);
                case TemplateTagTypes.CompletedCashPaymentsTotal:
                    // When no payment is cash the Where is empty and Sum returns 0, so a zero
                    // total is still printed.
                    var cashTotal = action.SelectedPayments?.Where(p => p.PaymentMethod == PaymentMethod.Cash).Sum(p => p.Amount) ?? decimal.Zero;
                    return GetMonetaryDisplayFor(cashTotal, action);
                case TemplateTagTypes.CompletedCheckPaymentsTotal:
                    var checkTotal = action.SelectedPayments?.Where(p => p.PaymentMethod == PaymentMethod.Check).Sum(p => p.Amount) ?? decimal.Zero;
                    return GetMonetaryDisplayFor(checkTotal, action);
                case TemplateTagTypes.Space:
                    // Only a TemplateTag with a positive Size produces output, e.g. Size 3 gives
                    // three spaces; anything else gives an empty string.
                    var spaceToTag = templateTag as TemplateTag;
                    if (spaceToTag == null)
                    {
                        return string.Empty;
                    }
                    if (spaceToTag.Size <= 0)
                    {
                        return string.Empty;
                    }
                    return new string(' ', spaceToTag.Size);
                case TemplateTagTypes.Logo:
                    // As a side effect the decoded image is stored on a LogoTemplateTag. The
                    // base64 text itself is returned even when the tag is not a LogoTemplateTag.
                    var logoTag = templateTag as LogoTemplateTag;
                    if (logoTag != null && !string.IsNullOrEmpty(logoBase64))
                    {
                        logoTag.ImageBytes = Convert.FromBase64String(logoBase64);
                    }
                    return logoBase64;
                default:
                    return templateTag.TextToPrint;
            }
        }

        private string GetMonetaryDisplayFor(decimal amount, RecentPaymentsAction action)
        {
            // The currency comes from the first selected payment alone and is applied to every
            // total. With no payments or a null currency, the amount is shown without currency.
            var firstPaymentCurrency = action.SelectedPayments?.FirstOrDefault()?.MonetaryAmount?.Currency;
            var monetaryAmount = new MonetaryAmount
            {
                Currency = firstPaymentCurrency,
                Value = amount
            };
            
            return firstPaymentCurrency == null
                ? monetaryAmount.DisplayValueNoCurrency
                : monetaryAmount.DisplayValueWithCurrency;
        }
    }
}
