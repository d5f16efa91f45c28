/*
 * Contract through which a controller drives the audit line-item assets review screen. Text,
 * flags, asset lists and callbacks are pushed in through write-only properties, and the current
 * pick is read back through SelectedUniques. Found and missing assets are switched by separate
 * callbacks, and editing of not-scanned quantities is handed to a nested component.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IReviewAuditLineItemAssetsAdapter : IModalAdapter
{
    string ItemName { set; }
    string ExpectedQuantity { set; }
    string TotalQuantityFound { set; }
    string FoundAssetsNote { set; }
    string MissingAssetsQuantity { set; }
    Func<Task> DeleteClicked { set; }
    Action CancelClicked { set; }
    List<AuditLineItemUniqueAsset> LineItemUniqueAssets { set; }
    List<AuditLineItemUniqueAsset> SelectedUniques { get; }
    bool AllowsSelection { set; }
    Action OnSelectionChanged { set; }
    string NoAssetsMessage { set; }
    Action FoundAssetsSelected { set; }
    Action MissingAssetsSelected { set; }
    void DeselectAllAssets();
    bool ShowContextMenu { set; }
    string SurpriseFindAlert { set; }
    bool ShowUniqueAssetsOnlyNote { set; }
    bool AllowNotScannedAssetEntry { set; }
    IEditNotScannedQuantityComponentAdapter EditNotScannedQuantityComponent { get; }
    string MissingNotScannedAssetDetails { set; }
    bool ShowUnexpectedNotScannedIcon { set; }
}
