/*
 * Reserve asset entry view that extends the shared entry contract with a save-and-next callback.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IReserveEnterAssetsAdapter : IBaseEnterAssetsAdapter
{
    Func<Task>? SaveAndNext { set; }
}
