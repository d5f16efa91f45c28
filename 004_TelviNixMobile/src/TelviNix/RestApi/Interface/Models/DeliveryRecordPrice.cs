/*
 * Whole-delivery totals: pre-tax amount, tax and total as decimals, plus the currency.
 */
namespace TelviNix.RestApi.Interface.Models
{
    public class DeliveryRecordPrice
    {
        public decimal PreTaxTotal { get; set; }
        public decimal Tax { get; set; }
        public decimal Total { get; set; }
        public string Currency { get; set; }
    }
}
