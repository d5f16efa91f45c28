/*
 * Identifies a parent customer inside a CustomerRequest by TId, MId and name.
 */
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models.Request
{
    public class CustomerRequestParentCustomer : IResourceIdAlternatives
    {
        public int TId { get; set; }        

        public string MId { get; set; } 

        public string Name { get; set; }
    }
}
