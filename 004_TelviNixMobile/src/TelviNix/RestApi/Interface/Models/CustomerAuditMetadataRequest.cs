/*
 * Asks for the audit record ids of chosen customers under a parent customer, with both values
 * taken from the path, and returns CustomerAuditMetadata.
 */
using System.Collections.Generic;
using ServiceStack;

namespace TelviNix.RestApi.Interface.Models
{
    [Route("/customers/{parentcustomertid}/audits/current/{auditcustomertids}/metadata", "GET")]
    public class CustomerAuditMetadataRequest : IReturn<CustomerAuditMetadata>
    {
        /// <summary>
        /// Starts with an empty list so a request built in code never has a null TIds list.
        /// </summary>
        public CustomerAuditMetadataRequest()
        {
            this.AuditCustomerTIds = new List<int>();
        }

        [ApiMember(DataType = "int", Description="The TId of the parent customer for the audit.", IsRequired=true, Name="ParentCustomerTId", ParameterType = "path")]
        public int ParentCustomerTId { get; set; }

        /// <summary>
        /// Filled from the comma-delimited path segment: /customers/5/audits/current/7,8/metadata
        /// gives ParentCustomerTId 5 and AuditCustomerTIds [7, 8].
        /// </summary>
        [ApiMember(Description="A comma-delimited list of customer TIds included in the audit.", Name="AuditCustomerTIds", ParameterType = "path")]
        public List<int> AuditCustomerTIds { get; set; }
    }
}
