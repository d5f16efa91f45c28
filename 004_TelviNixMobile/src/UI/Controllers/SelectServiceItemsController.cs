using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Maintenance intake's step of the service items asked for the asset taken in (ISelectServiceItemsAdapter): service
/// product codes picked from their search or scanned by name, each kept once, and removed again; the intake record
/// carries one service item of each.
/// </summary>
public class SelectServiceItemsController : BaseActionController<ISelectServiceItemsAdapter, MaintenanceIntakeAction, SelectServiceItemsController>
{
    private readonly INavigationProvider navigationProvider;

    public SelectServiceItemsController(ISelectServiceItemsAdapter adapter) : base(adapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
    }

    private IEnumerable<ServiceProductCode> ServiceProductCodes => Action.ServiceProductCodes ?? [];

    protected override void Initialize()
    {
        base.Initialize();
        Adapter.Scan = Scan;
        Adapter.AddOrUpdateServiceProductCode = AddOrUpdateServiceProductCode;
        Adapter.RemoveServiceProduct = RemoveServiceProduct;
        Adapter.ServiceProductCodes = ServiceProductCodes.ToList();
    }

    private async Task Scan()
    {
        var scanned = await navigationProvider.ShowModalAsync<List<ScannedItem>>(Adapter, MobileViews.ScanItems, new ScanItemsOptions
        {
            Title = LocalizableStrings.ViewTitleScanProductCode,
            ItemType = ScanItemType.ServiceProductCode
        });

        // The scan's specification keeps the service product code of the scanned name on the item.
        AddOrUpdate(scanned?.FirstOrDefault()?.Item as ServiceProductCode);
    }

    private async Task AddOrUpdateServiceProductCode()
    {
        var picked = await navigationProvider.ShowModalAsync<ISearchResult>(Adapter, MobileViews.SearchableList, new SearchOptions
        {
            SearchType = SearchType.ServiceProductCodes,
            Label = LocalizableStrings.LabelProduct,
            SearchPlaceholder = LocalizableStrings.PlaceholderSearchProduct,
            NoDataMessage = LocalizableStrings.SearchProductsNoDataMessage
        }) as SearchItem;
        AddOrUpdate((picked?.RawObject as Product)?.ServiceProductCode);
    }

    /// <summary>A code already chosen is replaced, so each stays once; nothing picked changes nothing.</summary>
    private void AddOrUpdate(ServiceProductCode serviceProductCode)
    {
        if (serviceProductCode != null)
        {
            Update(ServiceProductCodes.Where(c => c.Id != serviceProductCode.Id).Append(serviceProductCode));
        }
    }

    private Task RemoveServiceProduct(ServiceProductCode serviceProductCode)
    {
        Update(ServiceProductCodes.Where(c => c.Id != serviceProductCode.Id));
        return Task.CompletedTask;
    }

    private void Update(IEnumerable<ServiceProductCode> serviceProductCodes)
    {
        Action.ServiceProductCodes = serviceProductCodes.ToList();
        Adapter.ServiceProductCodes = Action.ServiceProductCodes.ToList();
        SaveCrashRecovery();
    }
}
