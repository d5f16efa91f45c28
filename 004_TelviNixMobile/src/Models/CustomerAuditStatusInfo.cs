/*
 * Result of a customer audit. It holds the holder selection, the assets split into valid and
 * invalid, and the audit record ids.
 */
using Newtonsoft.Json;
using ServiceStack;
using System.Collections.Generic;
using System.Linq;

namespace TelviNix.Mobile.Models
{
    public class CustomerAuditStatusInfo : IAuditStatusInfo
    {
        public CustomerAuditStatusInfo(CustomerAuditHolderSelections holderSelections, List<AuditAssetInfo> validAuditAssets, List<AuditAssetInfo> invalidCustomerAuditAssets, List<int> auditRecordIds)
        {
            // Rebuilds the selection with the parent holder as primary and a CreateCopy of the
            // audit holders as secondaries. The argument must not be null.
            HolderSelections = new CustomerAuditHolderSelections(holderSelections.ParentHolder, holderSelections.AuditHolders.CreateCopy());
            // Null asset lists become empty, so AllAuditAssets and IsProductCodeInvalidForAudit
            // can enumerate without a null check. AuditRecordIds is kept as given.
            ValidAuditAssets = validAuditAssets ?? new List<AuditAssetInfo>();
            InvalidAuditAssets = invalidCustomerAuditAssets ?? new List<AuditAssetInfo>();
            AuditRecordIds = auditRecordIds;
        }

        public CustomerAuditHolderSelections HolderSelections { get; }

        public List<AuditAssetInfo> ValidAuditAssets { get; }

        public List<AuditAssetInfo> InvalidAuditAssets { get; }

        public List<int> AuditRecordIds { get; }

        [JsonIgnore]
        public IEnumerable<AuditAssetInfo> AllAuditAssets => ValidAuditAssets.Concat(InvalidAuditAssets);

        public bool IsProductCodeInvalidForAudit(int productCodeId)
        {
            // True if any invalid asset has this product code id.
            return InvalidAuditAssets.Any(a => a.ProductCode.Id == productCodeId);
        }
    }
}
