/*
 * A container entry screen that requires network connectivity. It shows instructions, tag and
 * ownership, and has scan and key-in handlers.
 */
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterContainerAdapter : IActionAdapter, IRequireNetworkConnectivity
    {
        string Instructions { set; }

        string Tag { set; }

        string Ownership { set; }

        Func<Task> Scan { set; }

        Func<Task> KeyIn { set; }
    }
}
