/*
 * Online variant of the shared asset entry screen, adding a save-and-add-more callback and a
 * warning.
 */
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IVendorReceiveEnterAssetsOnlineAdapter : IBaseEnterAssetsAdapter
    {
        Func<Task> SaveAndAddMore { set; }
        string WarningMessage { set; }
    }
}
