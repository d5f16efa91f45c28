/*
 * Describes a form field by name and suffix label, with optional custom asset info type,
 * versioning flag and custom info type; all three are nullable, so unset ones stay null.
 */
using System.Runtime.Serialization;

namespace TelviNix.RestApi.Interface.Common
{
    [DataContract]
    public class FormFieldInfo
    {
        [DataMember(Order = 1)]
        public string FieldName { get; set; }

        [DataMember(Order = 2)]
        public string SuffixLabel { get; set; }

        [DataMember(Order = 3)]
        public int? CustomAssetInfoTypeTId { get; set; }

        [DataMember(Order = 4)]
        public bool? IsVersionedCustomAssetInfo { get; set; }

        [DataMember(Order = 5)]
        public int? CustomInfoTypeTId { get; set; }
	}
}
