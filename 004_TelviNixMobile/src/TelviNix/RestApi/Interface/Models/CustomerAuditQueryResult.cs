/*
 * Extends QueryResult of CustomerAuditAsset with the audit's record ids; the constructor starts
 * that list empty, so a new result never holds null there.
 */
using System.Collections.Generic;
using TelviNix.RestApi.Interface.Common;

namespace TelviNix.RestApi.Interface.Models
{
    public class CustomerAuditQueryResult : QueryResult<CustomerAuditAsset>
    {
        public CustomerAuditQueryResult()
        {
            AuditRecordIds = new List<int>();
        }

        public List<int> AuditRecordIds { get; set; }
    }
}
