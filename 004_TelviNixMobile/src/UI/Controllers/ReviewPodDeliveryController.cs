/*
 * Fills a read-only review screen for the delivery selected in the shared recent-deliveries
 * action. The summary gets the holder name and order number, the asset grid gets the line items,
 * and a pricing-required delivery has its prices totalled and shown while any other has them
 * hidden.
 */
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;

namespace TelviNix.Mobile.UI.Controllers
{
    public class ReviewPodDeliveryController : BaseActionController<IReviewPodDeliveryAdapter, RecentDeliveriesAction, ReviewPodDeliveryController>
    {
        public ReviewPodDeliveryController(IReviewPodDeliveryAdapter adapter) : base(adapter)
        {
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            var delivery = Action.SelectedDelivery;

            Adapter.SummaryComponent.HolderFullName = delivery.OrderHolderName;
            Adapter.SummaryComponent.OrderNumber = delivery.ControlStr;
            Adapter.SummaryComponent.ShowCustomer = true;

            // The list is materialised once because it is enumerated several times below and then
            // handed to the grid.
            var lineItems = delivery.OrderLineItems.ToList();

            if (delivery.IsPricingRequired)
            {
                // Lines without a subtotal drop out of the subtotal, but tax is summed over every
                // line, and the currency comes from the first line that has one.
                var pricedLineItems = lineItems.Where(l => l.LineItemSubTotalWithPreviousQuantities.HasValue);
                var currency = lineItems.Where(l => l.Currency.HasValue()).Select(l => l.Currency).FirstOrDefault();
                var subTotal = pricedLineItems.Sum(l => l.LineItemSubTotalWithPreviousQuantities.Value);
                var tax = lineItems.Sum(l => l.TaxTotalWithPreviousQuantities);

                var formattedSubTotal = CurrencyTools.FormatPriceWithCurrency(subTotal, currency);
                var formattedTax = CurrencyTools.FormatPriceWithCurrency(tax, currency);
                // For example, subtotals 10 and null with taxes 1 and 0.5 give a subtotal of 10,
                // tax of 1.5 and a grand total of 11.5.
                var formattedGrandTotal = CurrencyTools.FormatPriceWithCurrency(subTotal + tax, currency);

                Adapter.ShowPrices(formattedGrandTotal, formattedSubTotal, formattedTax);
            }
            else
            {
                Adapter.HidePrices();
            }

            Adapter.AssetGridComponent.LineItems = lineItems;
        }
    }
}
