/*
 * Identifies one record by TId, serialized under the ServiceStack types namespace.
 */
using System.Runtime.Serialization;

namespace TelviNix.RestApi.Interface.Common
{
    [DataContract(Namespace = "http://schemas.servicestack.net/types")]
    public class RecordInfo
    {
        [DataMember(Order = 0)]
        public int TId { get; set; }
    }
}
