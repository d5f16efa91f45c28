/*
 * View listing over-capacity assets and offering either save-and-exit or save-and-start-new-sort.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

public interface IConfirmOverCapacityAdapter : IActionAdapter
{
    string Instruction { set; }
    List<AssetEntry> OverCapacityAssets { set; }
    Func<Task> SaveAndExit { set; }
    Func<Task> SaveAndStartNewSort { set; }
}
