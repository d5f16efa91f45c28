/*
 * Modal that shows a list of asset alert view models.
 */
using System.Collections.Generic;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers
{
    public interface IAssetAlertsAdapter : IModalAdapter
    {
        List<AssetAlertViewModel> AssetAlerts { set; }
    }
}
