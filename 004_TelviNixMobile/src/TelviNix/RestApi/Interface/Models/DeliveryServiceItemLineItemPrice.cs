/*
 * Line price for a service item, referenced by ServiceProductCodeReference, plus the shared price
 * fields.
 */
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models
{
    public class DeliveryServiceItemLineItemPrice : DeliveryLineItemPriceBase
    {
        public ServiceProductCodeReference ProductCode { get; set; }
    }
}
