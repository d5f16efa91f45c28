/*
 * Shared fields for default prices: currency, price and tax rate as decimals, and a unit of
 * measure; each subclass adds which kind of code is priced.
 */
using Newtonsoft.Json;
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    public class DefaultProductPriceBase
    {
        public string Currency { get; set; }
        public decimal Price { get; set; }
        public decimal TaxRate { get; set; }
        public UnitOfMeasureReference UnitOfMeasure { get; set; }
    }
}
