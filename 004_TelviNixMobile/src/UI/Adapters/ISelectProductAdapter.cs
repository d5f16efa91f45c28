/*
 * Product selection step that uses the owner flag and product component.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectProductAdapter : ISecondaryWorkflowAdapter
{
    ISelectOwnerFlagAndProductComponentAdapter SelectOwnerFlagAndProductComponent { get; }
}
