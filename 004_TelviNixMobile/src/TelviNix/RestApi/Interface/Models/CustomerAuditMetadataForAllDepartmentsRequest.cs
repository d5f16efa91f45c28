/*
 * Uses the all-departments audit path with /metadata appended and returns CustomerAuditMetadata,
 * which holds only the audit's record ids and no assets.
 */
using ServiceStack;

namespace TelviNix.RestApi.Interface.Models
{
    [Route("/customers/{parentcustomertid}/audits/current/foralldepartments/metadata", "GET")]
    public class CustomerAuditMetadataForAllDepartmentsRequest : IReturn<CustomerAuditMetadata>
    {
        [ApiMember(DataType="int", Description = "The TId of the parent customer for the audit.", IsRequired = true, Name = "ParentCustomerTId", ParameterType = "path")]
        public int ParentCustomerTId { get; set; }
    }
}
