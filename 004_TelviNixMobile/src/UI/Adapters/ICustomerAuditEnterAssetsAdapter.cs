/*
 * Adapter contract for entering audit assets: write-only surprise-find and warning settings, plus
 * a component for entering assets by product.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public interface ICustomerAuditEnterAssetsAdapter : IActionAdapter, IAdapter, ISupportContinue
    {
        bool ShowSurpriseFindMessage { set; }
        IEnterExpectedAssetsComponentAdapter EnterAssetsByProductComponent { get; }
        string WarningMessage { set; }

    }
}
