/*
 * Maintenance type selection screen. Actions arrive as pairs of a type and a display name, choices
 * go to an async callback, and an optional customer row can be scanned.
 */
using TelviNix.Mobile.Enums;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectMaintenanceTypeAdapter : IActionAdapter
{
    MaintenanceActionType SelectedMaintenanceAction { set; }
    ISearchableRowComponentAdapter CustomerSearch { get; }
    IEnumerable<(MaintenanceActionType, string maintenanceName)> MaintenanceActions { set; }
    string WarningMessage { set; }
    bool CustomerVisible { set; }
    Func<MaintenanceActionType, Task> OnMaintenanceActionSelected { set; }
    Func<Task> ScanCustomer { set; }
}
