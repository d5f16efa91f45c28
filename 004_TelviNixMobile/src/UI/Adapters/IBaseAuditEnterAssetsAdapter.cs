/*
 * Base view for entering audit assets, with a surprise-find alert, an entry component and a
 * warning.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IBaseAuditEnterAssetsAdapter : IActionAdapter
{
    string SurpriseFindAlert { set; }
    IEnterExpectedAssetsComponentAdapter EnterAssetsByProductComponent { get; }
    string WarningMessage { set; }
}
