/*
 * Reply carrying links, a message, a list of records and a ServiceStack ResponseStatus for errors,
 * serialized by data contract in that order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ServiceStack;

namespace TelviNix.RestApi.Interface.Common
{
    [DataContract(Namespace = "http://schemas.servicestack.net/types")]
    public class RecordResponse
    {
        /// <summary>
        /// Both lists start empty, so a reply with no links or records serializes empty lists
        /// rather than null.
        /// </summary>
        public RecordResponse()
        {
            Links = new List<Link>();
            Records = new List<RecordInfo>();
        }

        [DataMember(Order = 0)]
        public List<Link> Links { get; set; }

        [DataMember(Order = 1)]
        public String Message { get; set; }

        [DataMember(Order = 2)]
        public List<RecordInfo> Records { get; set; }

        /// <summary>
        /// The error response of this request.
        /// </summary>
        [DataMember(Order = 3)]
        public ResponseStatus ResponseStatus { get; set; }
    }
}
