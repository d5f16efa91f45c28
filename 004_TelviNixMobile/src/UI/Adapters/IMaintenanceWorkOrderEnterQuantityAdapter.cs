/*
 * Quantity entry step for a work order item. Logic pushes the item details and the ordered
 * quantity, binds the actual quantity as an input, and supplies increment and decrement callbacks
 * along with primary button flags.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IMaintenanceWorkOrderEnterQuantityAdapter : ISecondaryWorkflowAdapter
{
    string? WarningMessage { set; }
    string? ItemName { set; }
    string? ItemDescription { set; }
    Input<string> Notes { set; }
    string? ItemComments { set; }
    string? BillingCode { set; }
    int MaxShipLength { set; }
    string OrderedShipQuantity { set; }
    Input<string> ActualShipQuantity { set; }
    Action? IncrementShip { set; }
    Action? DecrementShip { set; }
    bool ShowPrimary { set; }
    bool EnablePrimary { set; }
    string? Instruction { set; }
}
