/*
 * The origin location of a delivery, carried as TId and MId.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models
{
    public class DeliveryLocation : IResourceIdAlternatives
    {
        public int TId { get; set; }
        public string MId { get; set; }
    }
}
