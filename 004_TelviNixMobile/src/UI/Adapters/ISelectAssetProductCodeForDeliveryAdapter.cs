/*
 * Delivery variant of the product code search step, with the same switch of the next label to
 * done.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectAssetProductCodeForDeliveryAdapter : ISecondaryWorkflowAdapter
{
    ISearchableListComponentAdapter SearchableListComponent { get; }
    void SetNextLabelToDone();
}
