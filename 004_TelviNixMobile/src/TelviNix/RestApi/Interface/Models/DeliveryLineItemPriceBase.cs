/*
 * Shared fields of delivery line prices: billing code, original and charged unit price, pricing
 * quantity, an optional unit id, pre-tax total, tax and currency.
 */
namespace TelviNix.RestApi.Interface.Models
{
    public class DeliveryLineItemPriceBase
    {
        public DeliveryBillingCode BillingCode { get; set; }
        public decimal OriginalUnitPrice { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal PricingQuantity { get; set; }
        public int? UnitOfMeasureId { get; set; }
        public decimal PreTaxTotal { get; set; }
        public decimal Tax { get; set; }
        public string Currency { get; set; }
    }
}
