/*
 * Base controller contract exposing its adapter and an offline check; TAdapter is covariant.
 */
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers
{
    public interface IController<out TAdapter>
        where TAdapter : IAdapter
    {
        bool IsOffline();

        TAdapter Adapter { get; }
    }
}
