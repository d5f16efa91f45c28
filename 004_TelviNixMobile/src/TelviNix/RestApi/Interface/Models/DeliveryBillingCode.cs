/*
 * A billing code carried as TId and MId, used by line prices and by container not-scanned assets.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models
{
    public class DeliveryBillingCode : IResourceIdAlternatives
    {
        public int TId { get; set; }
        public string MId { get; set; }
    }
}
