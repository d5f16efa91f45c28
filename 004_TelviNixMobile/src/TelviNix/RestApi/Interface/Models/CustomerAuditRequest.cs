/*
 * Fetches the current audit assets for chosen customers under a parent customer; the path matches
 * CustomerAuditMetadataRequest without /metadata, and the reply is the full
 * CustomerAuditQueryResult.
 */
using System.Collections.Generic;
using ServiceStack;

namespace TelviNix.RestApi.Interface.Models
{
    [Route("/customers/{parentcustomertid}/audits/current/{auditcustomertids}", "GET")]
    public class CustomerAuditRequest : IReturn<CustomerAuditQueryResult>
    {
        public CustomerAuditRequest()
        {
            this.AuditCustomerTIds = new List<int>();
        }

        [ApiMember(DataType = "int", Description="The TId of the parent customer for the audit.", IsRequired=true, Name="ParentCustomerTId", ParameterType = "path")]
        public int ParentCustomerTId { get; set; }

        /// <summary>
        /// Bound from the comma-delimited path segment, so /customers/5/audits/current/7,8,9 yields
        /// [7, 8, 9]; the constructor's empty list keeps a request built in code free of null.
        /// </summary>
        [ApiMember(Description="A comma-delimited list of customer TIds included in the audit.", Name="AuditCustomerTIds", ParameterType = "path")]
        public List<int> AuditCustomerTIds { get; set; }
    }
}
