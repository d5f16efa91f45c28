/*
 * Contract for the side drawer. Logic writes sync status, location, route and user text, plus
 * visibility and enable flags, and supplies async callbacks for the drawer's commands. Every
 * property is write-only, so the view cannot be asked what it currently shows, and logic must keep
 * its own copy of these values.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IHomeDrawerAdapter : IAdapter
{
    string? LastSynced { set; }
    string UnsyncedCount { set; }
    bool UnsyncedVisible { set; }
    bool SyncEnabledDrawer { set; }
    string? UnsignedDeliveriesMessage { set; }
    string? WorkingLocation { set; }
    bool WorkingLocationVisible { set; }
    string InventoryLocationLabel { set; }
    string? InventoryLocation { set; }
    bool InventoryLocationVisible { set; }
    string? Route { set; }
    bool RouteVisible { set; }
    bool UserSettingsEnabled { set; }
    bool ReceiptPrinterSettingsVisible { set; }
    bool LabelPrinterSettingsVisible { set; }
    string User { set; }
    Func<Task>? SyncFromDrawer { set; }
    Func<Task>? OpenUserSettings { set; }
    Func<Task>? OpenAppSettings { set; }
    Func<Task>? OpenReceiptPrinterSettings { set; }
    Func<Task>? OpenLabelPrinterSettings { set; }
    Func<Task>? OpenUnsynced { set; }
    Func<Task>? LogOut { set; }

    Action? DrawerOpened { set; }
    Action? RefreshDrawer { set; }

    /// <summary>
    /// Lets logic close the drawer from code.
    /// </summary>
    void CloseDrawer();
}
