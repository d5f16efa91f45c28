/*
 * Line price for a hard good, referenced by HardGoodProductCodeReference, with the shared price
 * fields.
 */
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    public class DeliveryHardGoodLineItemPrice : DeliveryLineItemPriceBase
    {
        public HardGoodProductCodeReference ProductCode { get; set; }
    }
}
