/*
 * Customer data sent in requests: identifiers, name, parent customer and billing method;
 * DeliveryCustomerRequest, EnteredCustomerRequest and CustomerRequestDetailed build on it.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models.Request
{
    public class CustomerRequest : IResourceIdAlternatives
    {
        public int TId { get; set; }

        public string MId { get; set; }

        public string Name { get; set; }

        public CustomerRequestParentCustomer Parent { get; set; }

        public BillingMethod BillingMethod { get; set; }
    }
}
