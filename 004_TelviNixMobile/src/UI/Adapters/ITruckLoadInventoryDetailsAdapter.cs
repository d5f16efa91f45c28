/*
 * Truck load inventory modal with a grid component, an async amend-line-item callback and an
 * optional warning.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ITruckLoadInventoryDetailsAdapter : IModalAdapter
{
    Func<Task> AmendLineItemAsync { set; }
    ITruckLoadInventoryDetailsGridComponentAdapter TruckLoadInventoryDetailsGridComponentAdapter { get; }
    string? WarningMessage { set; }
}
