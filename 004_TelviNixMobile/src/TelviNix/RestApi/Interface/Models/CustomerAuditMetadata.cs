/*
 * Lists an audit's record ids; the constructor starts the list empty, so a new instance never
 * holds null.
 */
using System.Collections.Generic;
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models
{
    public class CustomerAuditMetadata
    {
        public CustomerAuditMetadata()
        {
            AuditRecordIds = new List<int>();
        }

        public List<int> AuditRecordIds { get; set; }
    }
}
