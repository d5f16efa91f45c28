/*
 * Maintenance custom asset info entry screen that takes its fields; unlike the add-new variant, it
 * has no voice entry.
 */
using System.Collections.Generic;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers
{
    public interface IMaintenanceEnterCustomAssetInfoAdapter : IActionAdapter
    {
        IEnumerable<CustomAssetInfoField> CustomAssetInfoFields { set; }
    }
}
