/*
 * An asset entry screen that adds only a prompt string to the base asset entry adapter.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterAssetsAdapter : IBaseEnterAssetsAdapter
    {
        string Prompt { set; }
    }
}
