/*
 * A delivery scanner screen that also accepts simulated scans. It shows ship and return counts,
 * the last added asset and errors. EntryMode is written by the controller, while SetEntryMode is
 * the view's request to change that mode.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IDeliveryScanAdapter : IBarcodeScannerAdapter, ISimulatedScanHandler
    {
        string ShipCount { set; }

        string ReturnCount { set; }

        string LastAddedAssetInfo { set; }

        string ErrorMessage { set; }

        bool ShowAssetDetails { set; }

        ShipReturnMode EntryMode { set; }

        ShipReturnMode LastAddedAssetEntryMode { set; }

        Action<ShipReturnMode> SetEntryMode { set; }

        Func<Task> KeyIn { set; }
    }
}
