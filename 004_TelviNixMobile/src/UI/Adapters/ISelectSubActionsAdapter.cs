/*
 * Sub-action option screen that reports option changes and opens an option's group for editing
 * asynchronously.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectSubActionsAdapter : IActionAdapter
{
	List<SubActionOption> SubActionOptions { set; }
	Action<SubActionOption> OptionSelectionChanged { set; }
	string WarningMessage { set; }
    Func<SubActionOption, Task> EditSubActionGroup { set; }
}
