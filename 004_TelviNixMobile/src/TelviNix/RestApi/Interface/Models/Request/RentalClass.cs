/*
 * Refers to a rental class in a request by TId and MId.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models.Request
{
    public class RentalClass : IResourceIdAlternatives
    {
        public int TId { get; set; }

        public string MId { get; set; }
    }
}
