/*
 * Product code search step whose next button can be relabelled as done.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface ISelectAssetProductCodeAdapter : ISecondaryWorkflowAdapter
{
    ISearchableListComponentAdapter SearchableListComponent { get; }
    void SetNextLabelToDone();
}
