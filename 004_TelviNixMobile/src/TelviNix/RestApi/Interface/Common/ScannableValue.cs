/*
 * A value together with how it was entered, serialized in that order.
 */
using System.Runtime.Serialization;

namespace TelviNix.RestApi.Interface.Common
{
    [DataContract]
    public class ScannableValue
    {
        [DataMember(Order = 0)]
        public string Value { get; set; }

        [DataMember(Order = 1)]
        public ValueEntryMethod EntryMethod { get; set; }
    }
}
