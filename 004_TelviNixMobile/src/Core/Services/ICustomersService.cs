/*
 * Customer audit operations: creating an audit from an action, and querying audit status and
 * metadata for holder selections. Metadata can cover all departments or only the selections, and
 * only the status query returns an ApiResponse.
 */
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Core.Services;

public interface ICustomersService
{
    Task CreateCustomerAudit(CustomerAuditAction action);
    Task<ApiResponse<CustomerAuditStatusInfo>> GetAuditStatusFor(CustomerAuditHolderSelections holderSelections);
    Task<CustomerAuditMetadata> GetCustomerAuditMetaDataForAllDepartments(CustomerAuditHolderSelections holderSelections);
    Task<CustomerAuditMetadata> GetCustomerAuditMetaDataForSelections(CustomerAuditHolderSelections holderSelections);
}
