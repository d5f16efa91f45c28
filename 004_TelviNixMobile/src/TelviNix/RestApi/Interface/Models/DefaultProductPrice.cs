/*
 * A default price tied to a product code reference, on top of the fields in
 * DefaultProductPriceBase.
 */
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    public class DefaultProductPrice : DefaultProductPriceBase
    {
        public ProductCodeReference ProductCode { get; set; }
    }
}
