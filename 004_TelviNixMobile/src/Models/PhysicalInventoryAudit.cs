using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// What a physical inventory audit counts: the location, the use state and, for a cycle audit,
    /// the asset family or family collection.
    /// </summary>
    public class PhysicalInventoryAuditSelections
    {
        public int? LocationId { get; set; }
        public int? InventoryUseStateId { get; set; }
        public int? AssetFamilyId { get; set; }
        public int? AssetFamilyCollectionId { get; set; }
    }

    /// <summary>
    /// The assets expected by a physical inventory audit for its selections, split by whether their
    /// product code may be audited.
    /// </summary>
    public class PhysicalInventoryAuditStatusInfo : IAuditStatusInfo
    {
        public PhysicalInventoryAuditStatusInfo(PhysicalInventoryAuditSelections selections, List<AuditAssetInfo> validAuditAssets, List<AuditAssetInfo> invalidAuditAssets)
        {
            Selections = selections;
            ValidAuditAssets = validAuditAssets ?? new List<AuditAssetInfo>();
            InvalidAuditAssets = invalidAuditAssets ?? new List<AuditAssetInfo>();
        }

        public PhysicalInventoryAuditSelections Selections { get; }

        public List<AuditAssetInfo> ValidAuditAssets { get; }

        public List<AuditAssetInfo> InvalidAuditAssets { get; }

        [JsonIgnore]
        public IEnumerable<AuditAssetInfo> AllAuditAssets => ValidAuditAssets.Concat(InvalidAuditAssets);

        public bool IsProductCodeInvalidForAudit(int productCodeId)
        {
            return InvalidAuditAssets.Any(a => a.ProductCode.Id == productCodeId);
        }
    }
}
