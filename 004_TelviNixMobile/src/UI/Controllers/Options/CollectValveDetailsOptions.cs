/*
 * Carries the selected valve, the valid valve types to choose from and a make-date format string.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

public class CollectValveDetailsOptions : IControllerOptions
{
    public ValveEntry SelectedValve { get; set; }
    public List<CustomAssetInfoOption> ValidValveTypes { get; set; }
    public string ValveMakeDateFormatString { get; set; }
}
