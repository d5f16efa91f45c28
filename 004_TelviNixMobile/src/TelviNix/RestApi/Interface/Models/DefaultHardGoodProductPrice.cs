/*
 * A default price for a hard-good product code, adding that reference to the shared price fields.
 */
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    public class DefaultHardGoodProductPrice : DefaultProductPriceBase
    {
        public HardGoodProductCodeReference HardGoodProductCode { get; set; }
    }
}
