/*
 * Read-only view of an audited asset's flags: expected, found, missing, surprise find, selectable
 * and on action. It also has a check for whether the asset shows in a given list mode.
 */
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Models
{
    public interface ICustomerAuditLineItemAsset
    {
        bool IsSurpriseFind { get; }
        bool IsSelectable { get; }
        bool IsExpected { get; }
        bool IsFound { get; }
        bool IsMissing { get; }
        bool IsOnAction { get; }
        bool ShouldDisplayFor(AuditAssetListMode mode);
    }
}
