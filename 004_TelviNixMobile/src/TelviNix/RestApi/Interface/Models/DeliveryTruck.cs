/*
 * The truck used for a delivery, carried as TId and MId.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models
{
    public class DeliveryTruck : IResourceIdAlternatives
    {
        public int TId { get; set; }
        public string MId { get; set; }
    }
}
