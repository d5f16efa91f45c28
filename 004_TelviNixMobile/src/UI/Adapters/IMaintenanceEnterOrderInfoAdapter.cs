/*
 * Modal for entering maintenance order info, which hands its fields to an embedded order info
 * component.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IMaintenanceEnterOrderInfoAdapter : IModalAdapter
{
    IMaintenanceOrderInfoComponentAdapter MaintenanceInfoComponent { get; }
}
