using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Common.Utilities;

namespace TelviNix.Mobile.UI.Adapters
{
    /// <summary>
    /// Rack info entry for fills, with optional pressure; needs network connectivity.
    /// </summary>
    public interface IFillEnterRackInfoAdapter : IActionAdapter, IRequireNetworkConnectivity
    {
        Func<Task> Scan { set; }

        IEnterRackInfoComponentAdapter EnterRackInfoComponent { get; }

        bool PressureVisible { set; }

        ICollectMeasurementComponentAdapter Pressure { get; }
    }
}
