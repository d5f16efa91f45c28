using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Secondary workflow step that picks an asset family; the family, kept in workflow data, is the
/// step's result.
/// </summary>
public class SecondarySelectAssetFamilyController(ISecondarySearchableListAdapter adapter)
    : BaseSecondaryWorkflowController<ISecondarySearchableListAdapter, SecondarySelectAssetFamilyController>(adapter)
{
    private SearchableListComponentController searchableListComponent;

    private AssetFamily AssetFamily
    {
        get => Workflow.GetData<AssetFamily>(nameof(AssetFamily));
        set => Workflow.SetData(nameof(AssetFamily), value);
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        await base.InitializeAsync();

        searchableListComponent = new SearchableListComponentController(Adapter.SearchableListComponent, Adapter, SearchOptions.AssetFamilies);
        await searchableListComponent.Initialize(ItemSelected, selectedItemId: AssetFamily?.Id);
        Adapter.CanContinue = AssetFamily != null;
    }

    private void ItemSelected(SearchItem item)
    {
        AssetFamily = item?.RawObject as AssetFamily;
        Adapter.CanContinue = AssetFamily != null;
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        await searchableListComponent.HardwareScanReceived(value, tagType);
    }

    protected override bool ValidateNext() => AssetFamily != null;

    protected override object GetResult() => AssetFamily;
}
