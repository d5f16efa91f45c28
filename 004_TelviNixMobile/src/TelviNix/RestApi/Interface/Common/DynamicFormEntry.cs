/*
 * One form field's entry, serialized by data contract in the order field TId, value, then field
 * info.
 */
using System.Runtime.Serialization;

namespace TelviNix.RestApi.Interface.Common
{
    [DataContract]
    public class DynamicFormEntry
    {
        [DataMember(Order = 1)]
        public int FieldTId { get; set; }

        [DataMember(Order = 2)]
        public DynamicFormValue Value { get; set; }

        [DataMember(Order = 3)]
        public FormFieldInfo FieldInfo { get; set; }
    }
}
