/*
 * Binds GET /customers/{parentcustomertid}/audits/current/foralldepartments to a parent customer
 * TId and returns that customer's current audit for all departments as a CustomerAuditQueryResult.
 */
using ServiceStack;

namespace TelviNix.RestApi.Interface.Models
{
    [Route("/customers/{parentcustomertid}/audits/current/foralldepartments", "GET")]
    public class CustomerAuditForAllDepartmentsRequest : IReturn<CustomerAuditQueryResult>
    {
        [ApiMember(DataType="int", Description = "The TId of the parent customer for the audit.", IsRequired = true, Name = "ParentCustomerTId", ParameterType = "path")]
        public int ParentCustomerTId { get; set; }
    }
}
