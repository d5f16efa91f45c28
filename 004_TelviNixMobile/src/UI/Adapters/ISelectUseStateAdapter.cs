/*
 * Use state picker with a list, a nullable preselection and a selection callback.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectUseStateAdapter : IActionAdapter
{
    List<UseState> UseStates { set; }
    Action<UseState> UseStateSelected { set; }
    UseState? SelectedUseState { set; }
}
