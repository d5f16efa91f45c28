/*
 * Pricing for one delivery line: unit and original unit price, pricing quantity and its unit,
 * pre-tax total, tax and currency. It is keyed by optional product code, hard good, service and
 * owner flag ids.
 */
namespace TelviNix.Mobile.Models
{
    public class DeliveryLineItemPrice
    {
        public int? ProductCodeId { get; set; }
        public int? HardGoodProductCodeId { get; set; }
        public int? ServiceProductCodeId { get; set; }
        public int? OrderItemOwnerFlagId { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal OriginalUnitPrice { get; set; }
        public decimal PricingQuantity { get; set; }
        public int? UnitOfMeasureId { get; set; }
        public decimal PreTaxTotal { get; set; }
        public decimal Tax { get; set; }
        public string Currency { get; set; }
    }
}
