/*
 * Shows a modal list of asset alerts for the adapter to display. Create builds the controller
 * around an adapter and the alert list. On initialization it gives the adapter its Done callback
 * and an alphabetized copy of the alerts. Done closes the modal through the adapter's cancel path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.ViewModels;
using Microsoft.Maui.Controls;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers
{
    public class AssetAlertsController : BaseModalController<IAssetAlertsAdapter, AssetAlertsController>
    {
        private readonly List<AssetAlertViewModel> assetAlerts;

        public AssetAlertsController(IAssetAlertsAdapter adapter, List<AssetAlertViewModel> assetAlerts) : base(adapter)
        {
            this.assetAlerts = assetAlerts;
        }

        public static void Create(IAssetAlertsAdapter adapter, List<AssetAlertViewModel> assetAlerts)
        {
            new AssetAlertsController(adapter, assetAlerts);
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            Adapter.Done = Done;

            // OrderBy with ToList builds a new sorted list, so the list passed to the constructor
            // keeps its original order.
            Adapter.AssetAlerts = assetAlerts.OrderBy(aa => aa.AssetDisplayName).ToList();
        }

        private void Done()
        {
            // Closing always goes through cancel-and-dismiss, so no result is handed back to the
            // caller.
            Adapter.CancelAndDismiss();
        }
    }
}
