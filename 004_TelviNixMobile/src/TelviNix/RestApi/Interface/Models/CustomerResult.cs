/*
 * Returns one customer with a nullable TId, its MId and name, the follow-on customer's MId and
 * name, and custom properties as CustomPropertyResponse entries.
 */
using System.Collections.Generic;

namespace TelviNix.RestApi.Interface.Models
{
    public class CustomerResult
    {
        public int? TId { get; set; }
        public string MId { get; set; }
        public string Name { get; set; }
        public string FollowOnMId { get; set; }
        public string FollowOnName { get; set; }
        public IList<CustomPropertyResponse> CustomProperties { get; set; }
    }
}
