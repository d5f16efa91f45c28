/*
 * Audit asset state as valid and invalid lists, an all-assets sequence, and a product code
 * validity check.
 */
using System.Collections.Generic;

namespace TelviNix.Mobile.Models;

public interface IAuditStatusInfo
{
    List<AuditAssetInfo> ValidAuditAssets { get; }

    List<AuditAssetInfo> InvalidAuditAssets { get; }

    IEnumerable<AuditAssetInfo> AllAuditAssets { get; }

    bool IsProductCodeInvalidForAudit(int productCodeId);
}
