/*
 * Base for modal views. Logic sets the title and whether done is enabled, and supplies done and
 * cancel callbacks in both sync and async forms.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IModalAdapter : IFragmentAdapter
{
    Action? Done  { set; }
    Func<Task>? DoneAsync { set; }
    Action? Cancel { set; }
    Func<Task>? CancelAsync { set; }
    bool EnableDone { set; }
    string ViewTitle { set; }
}
