/*
 * A rack info screen for filling that requires network connectivity. It has scanning, the rack
 * info component, and a pressure measurement component whose visibility can be toggled.
 */
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IFillEnterRackInfoAdapter : IActionAdapter, IRequireNetworkConnectivity
    {
        Func<Task> Scan { set; }

        IEnterRackInfoComponentAdapter EnterRackInfoComponent { get; }

        bool PressureVisible { set; }

        ICollectMeasurementComponentAdapter Pressure { get; }
    }
}
