/*
 * A relation and URI pair, serialized by data contract under the ServiceStack types namespace.
 */
using System.Runtime.Serialization;

namespace TelviNix.RestApi.Interface.Common
{
    [DataContract(Namespace = "http://schemas.servicestack.net/types")]
    public class Link
    {
        [DataMember(Order = 0)]
        public string Relation { get; set; }

        [DataMember(Order = 1)]
        public string Uri { get; set; }
    }
}
