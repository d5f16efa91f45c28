/*
 * The typed value of a form entry, with its text and unit of measure, serialized in that
 * data-contract order.
 */
using System.Runtime.Serialization;

namespace TelviNix.RestApi.Interface.Common
{
    [DataContract]
    public class DynamicFormValue
    {
        [DataMember(Order = 1)]
        public DynamicFormEntryType Type { get; set; }

        [DataMember(Order = 2)]
        public string Text { get; set; }

        [DataMember(Order = 3)]
        public FormFieldUnitOfMeasure UnitOfMeasure { get; set; }
    }
}
