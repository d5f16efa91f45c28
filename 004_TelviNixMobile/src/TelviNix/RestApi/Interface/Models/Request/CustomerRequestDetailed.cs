/*
 * A customer request that also names a primary servicing location by its existing identity.
 */
using TelviNix.RestApi.Interface.Models.References;

namespace TelviNix.RestApi.Interface.Models.Request
{
    public class CustomerRequestDetailed : CustomerRequest
    {
        public ExistingLocationIdentity PrimaryServicingLocation { get; set; }
    }
}
