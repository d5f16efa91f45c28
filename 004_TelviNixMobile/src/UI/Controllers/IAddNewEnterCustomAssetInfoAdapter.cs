/*
 * Add-new custom asset info entry screen that takes its fields and also supports voice entry.
 */
using System.Collections.Generic;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers
{
    public interface IAddNewEnterCustomAssetInfoAdapter : IActionAdapter, IVoiceEntrySupportedAdapter
    {
        IEnumerable<CustomAssetInfoField> CustomAssetInfoFields { set; }
    }
}
