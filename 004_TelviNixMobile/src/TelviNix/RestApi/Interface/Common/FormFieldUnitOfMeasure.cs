/*
 * A form field's unit of measure, identified by TId and MId and serialized in that order.
 */
using System.Runtime.Serialization;

namespace TelviNix.RestApi.Interface.Common
{
    [DataContract]
    public class FormFieldUnitOfMeasure : IResourceIdAlternatives
    {
        [DataMember(Order = 0)]
        public int TId { get; set; }
        
        [DataMember(Order = 1)]
        public string MId { get; set; }
    }
}
