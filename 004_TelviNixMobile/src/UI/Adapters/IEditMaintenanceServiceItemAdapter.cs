/*
 * A secondary-workflow wrapper that exposes the maintenance service item edit component.
 */
namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEditMaintenanceServiceItemAdapter : ISecondaryWorkflowAdapter
    {
        IEditMaintenanceServiceItemComponentAdapter EditMaintenanceServiceItemComponent { get; }
    }
}
