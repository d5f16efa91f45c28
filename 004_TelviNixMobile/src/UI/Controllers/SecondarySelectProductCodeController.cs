using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// The product code step of adding a new asset in a secondary workflow: the chosen code is kept in
/// the workflow's ProductCode data, which the later steps and the result read.
/// </summary>
public class SecondarySelectProductCodeController(ISecondarySearchableListAdapter adapter)
    : BaseSecondaryWorkflowController<ISecondarySearchableListAdapter, SecondarySelectProductCodeController>(adapter)
{
    private SearchableListComponentController searchableListComponent;

    private ProductCode ProductCode
    {
        get => Workflow.GetData<ProductCode>(nameof(ProductCode));
        set => Workflow.SetData(nameof(ProductCode), value);
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        await base.InitializeAsync();

        var options = SearchOptions.ActiveProductCodes(AppData.CurrentAction?.ActionId);
        searchableListComponent = new SearchableListComponentController(Adapter.SearchableListComponent, Adapter, options);
        await searchableListComponent.Initialize(ItemSelected, selectedItemId: ProductCode?.Id);
        Adapter.CanContinue = ValidateNext();
    }

    private void ItemSelected(SearchItem item)
    {
        ProductCode = item?.RawObjectAsProductCode;
        Adapter.CanContinue = ValidateNext();
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        await searchableListComponent.HardwareScanReceived(value, tagType);
    }

    protected override bool ValidateNext() => ProductCode?.IsValid == true;

    protected override object GetResult() => ProductCode;
}
