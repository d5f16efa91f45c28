/*
 * Maintenance asset entry view that extends the shared entry contract with conditional menu items.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IMaintenanceEnterAssetsAdapter : IBaseEnterAssetsAdapter
{
    void AddConditionalMenuItem(ConditionalMenuItem menuItem);
}
