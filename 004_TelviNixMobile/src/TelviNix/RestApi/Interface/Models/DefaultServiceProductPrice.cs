/*
 * A default price for a service product code, reusing DefaultProductPriceBase for amount, tax and
 * unit.
 */
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    public class DefaultServiceProductPrice : DefaultProductPriceBase
    {
        public ServiceProductCodeReference ServiceProductCode { get; set; }
    }
}
