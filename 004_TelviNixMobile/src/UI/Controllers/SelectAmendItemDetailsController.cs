using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// First step of adding a line to the truck load inventory: the product (a product code or a hard good) whose
/// quantity on the truck the next step amends; the chosen product is that step's options.
/// </summary>
public class SelectAmendItemDetailsController(ISelectAmendItemDetailsAdapter adapter) : BaseSecondaryWorkflowController<ISelectAmendItemDetailsAdapter, SelectAmendItemDetailsController>(adapter)
{
    private SelectOwnerFlagAndProductComponentController? componentController;

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        await base.InitializeAsync();
        Adapter.CanContinue = false;
        Adapter.ViewTitle = LocalizableStrings.SelectProductTitle;
        var componentOptions = new SelectOwnerFlagAndProductCodeOptions
        {
            CollectOrderItemOwnerFlag = false,
            ProductSearchOptions = SearchOptions.AllProductCodesAndHardGoods(AppData.CurrentAction?.ActionId)
        };
        componentController = new(Adapter.SelectProductComponent, Adapter, componentOptions, ProductSelected, _ => { });
        await componentController.Initialize();
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType) =>
        await componentController!.HardwareScanReceived(value, tagType);

    private Product? Product => Workflow.GetData<Product>(Workflow.WorkflowOptionsKey);

    private void ProductSelected(SearchItem? item)
    {
        var product = item?.RawObjectAsProduct.Item1;
        if (product?.ProductCode is null && product?.HardGoodProductCode is null)
            return;

        Workflow.SetData(Workflow.WorkflowOptionsKey, product);
        Adapter.CanContinue = ValidateNext();
    }

    protected override bool ValidateNext() => Product is not null;
}
