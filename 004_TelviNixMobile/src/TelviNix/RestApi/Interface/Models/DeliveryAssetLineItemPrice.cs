/*
 * Line price for assets, naming the product code to check alongside the shared price fields.
 */
using TelviNix.RestApi.Interface.Models.Request;

namespace TelviNix.RestApi.Interface.Models
{
    public class DeliveryAssetLineItemPrice : DeliveryLineItemPriceBase
    {
        public ProductCodeExistsRequest ProductCode { get; set; }
    }
}
