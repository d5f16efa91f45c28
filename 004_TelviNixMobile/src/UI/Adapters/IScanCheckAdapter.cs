/*
 * Check scanning modal that shows the scanned value and exposes an async scan callback.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IScanCheckAdapter : IModalAdapter
{
    string ScannedValue { set; }
    Func<Task> Scan { set; }
}
