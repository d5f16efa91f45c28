/*
 * Contract for the home screen. Logic pushes action pages, a warning and sync state into the view,
 * and hands it callbacks for starting workflows and syncing.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Adapters;

public interface IHomeAdapter : IAdapter
{
    IList<HomeActionPage>? ActionPages { set; }
    string? WarningMessage { set; }
    bool SyncEnabledHome { set; }
    /// <summary>
    /// Unlike most members here, this can also be read, so logic can get back the current page
    /// index.
    /// </summary>
    int ActionPageIndex { get; set; }
    Func<MobileAction, Task>? StartWorkflow { set; }
    Action? SyncFromHome { set; }
    Action? OnSync { get; set; }
    Action? RequestSync { get; set; }
    Action? CheckForPushedOrders { set; }

    void RedirectToAppStore();
}
