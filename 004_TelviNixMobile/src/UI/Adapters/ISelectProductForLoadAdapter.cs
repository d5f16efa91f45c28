/*
 * Load product selection step that uses the owner flag and product component.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectProductForLoadAdapter : ISecondaryWorkflowAdapter
{
    ISelectOwnerFlagAndProductComponentAdapter SelectOwnerFlagAndProductComponent { get; }
}
