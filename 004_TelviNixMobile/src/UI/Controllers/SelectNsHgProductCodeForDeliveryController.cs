using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Controllers.Search;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Workflow step that picks the product, a not scanned product code or a hard good, of a lot
/// number scanned on a delivery whose trip maps no product to it (the product that came with the
/// scan is chosen first); the result is an order line of that product without a line number.
/// </summary>
public class SelectNsHgProductCodeForDeliveryController : BaseSecondaryWorkflowController<ISelectNotScannedProductCodeForDeliveryAdapter, SelectNsHgProductCodeForDeliveryController>
{
    private SearchableListComponentController searchableListComponent;
    private SearchItem selected;

    public SelectNsHgProductCodeForDeliveryController(ISelectNotScannedProductCodeForDeliveryAdapter adapter) : base(adapter)
    {
    }

    protected override async Task InitializeAsync()
    {
        Adapter.AcceptBarcodeHardwareScans = BarcodeHardwareScanAcceptance.WhenPreferred;
        await base.InitializeAsync();

        Adapter.ViewTitle = LocalizableStrings.ViewTitleSelectProductCode;
        Adapter.CanContinue = false;
        var options = SearchOptions.FromProductCodeSearchType(ProductSearchTypes.ActiveProductCodes | ProductSearchTypes.HardGoods, AppData.CurrentAction?.ActionId);
        searchableListComponent = new SearchableListComponentController(Adapter.SearchableListComponent, Adapter, options);
        await searchableListComponent.Initialize(ItemSelected, null, AppData.CurrentAction?.GetActionData(ActionDataType.ProductCode)?.Id);
    }

    protected override async Task HardwareScanReceived(string value, TagType tagType)
    {
        await searchableListComponent.HardwareScanReceived(value, tagType);
    }

    private void ItemSelected(SearchItem item)
    {
        selected = item;
        Adapter.CanContinue = item?.RawObjectAsProductCode != null || item?.RawObjectAsHardGoodProductCode != null;
    }

    protected override object GetResult() => new OrderLineItem
    {
        ProductCode = selected?.RawObjectAsProductCode,
        HardGoodProductCode = selected?.RawObjectAsProductCode == null ? selected?.RawObjectAsHardGoodProductCode : null,
        LineNumber = -1
    };
}
