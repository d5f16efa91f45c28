/*
 * Work order asset entry view. It exposes an optional asset grid and accepts async callbacks for
 * adding services, hard goods, notes and assets, keying in, photos, scanning and completing the
 * order. It also receives status text.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IMaintenanceWorkOrderEnterAssetsAdapter : IActionAdapter
{
    IMaintenanceWorkOrderAssetGridComponentAdapter? AssetGridComponent { get; }
    Func<Task>? AddServiceLineItem { set; }
    Func<Task>? AddHardGoodLineItem { set; }
    Func<Task>? AddNote { set; }
    Func<Task>? ViewOrderNotes { set; }
    Func<Task>? AddNewAsset { set; }
    Func<Task>? KeyIn { set; }
    Func<Task>? OpenPhotoGallery { set; }
    Func<Task>? CompleteOrder { set; }
    string? LastAddedAssetIdentifier { set; }
    string? WarningMessage { set; }
    Func<Task>? Scan { set; }
}
