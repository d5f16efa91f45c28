/*
 * Order item step that picks the owner flag and product through a nested component.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectOrderItemDetailsAdapter : ISecondaryWorkflowAdapter
{
    ISelectOwnerFlagAndProductComponentAdapter SelectOwnerFlagAndProductComponent { get; }
}
