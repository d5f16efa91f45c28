/*
 * A customer request that records whether the MId was keyed in.
 */
namespace TelviNix.RestApi.Interface.Models.Request
{
    public class DeliveryCustomerRequest : CustomerRequest
    {
        public bool MIdKeyedIn { get; set; }
    }
}
