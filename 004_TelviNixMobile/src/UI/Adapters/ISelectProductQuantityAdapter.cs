/*
 * Product quantity step with primary and secondary quantity components, the secondary one
 * controlled by ShowSecondary, plus a warning and an optional remove-product callback.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectProductQuantityAdapter : ISecondaryWorkflowAdapter
{
    bool ShowSecondary { set; }
    string ProductName { set; }
    string ProductDescription { set; }
    string WarningMessage { set; }
    bool ShowRemoveProduct { set; }
    Func<Task> RemoveProduct { set; }
    IQuantityComponentAdapter PrimaryQuantity { get; }
    IQuantityComponentAdapter SecondaryQuantity { get; }
}
