/*
 * Shows a list of unfulfilled work orders for the user's working location, filtered by an optional
 * product code and sorted for review. On start it fetches work orders from the server only if none
 * are held yet, and it lets the adapter trigger a full re-fetch later. The product code picker
 * offers only codes found in the held work orders, so its options are rebuilt after each fetch.
 * The work orders and the selected product code live on the action, and every display refresh
 * reads both.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.UI.Controllers;

public class ReviewWorkOrderPrioritiesController
    : BaseActionController<IReviewWorkOrderPrioritiesAdapter, ISupportWorkOrderPrioritiesAction, ReviewWorkOrderPrioritiesController>
{
    private readonly ConfigRepository configRepository;
    private readonly WorkOrdersService workOrdersService;

    private SearchableRowComponentController<ServerProductCode> productCodeSearch;

    public ReviewWorkOrderPrioritiesController(IReviewWorkOrderPrioritiesAdapter adapter)
        : base(adapter)
    {
        configRepository = IoC.Resolve<ConfigRepository>();
        workOrdersService = IoC.Resolve<WorkOrdersService>();
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();
        // Controls stay hidden while the first load runs, so the user cannot filter or refresh a
        // list that is not ready yet.
        Adapter.ShowControls = false;
        InitializeProductCodeSearch();
        // The server is contacted only when the action holds no work orders; otherwise the stored
        // list is shown again as it is.
        await Refresh(retrieveFromServer: Action.WorkOrders.None());
        Adapter.ShowControls = true;
        // A user-triggered refresh always re-fetches and also clears the product code filter.
        Adapter.RefreshWorkOrders = async () => await Refresh(retrieveFromServer: true);
    }

    private void InitializeProductCodeSearch()
    {
        productCodeSearch = new SearchableRowComponentController<ServerProductCode>(
            Adapter.ProductCodeSearch,
            Adapter,
            SearchOptions,
            new SearchableRowConfig<ServerProductCode>
            {
                SelectedAction = (productCode, keyedIn) =>
                {
                    Action.SelectedProductCode = productCode;
                    UpdateWorkOrderDisplay();
                },
            });

        productCodeSearch.Initialize();
        // With no product code selected, the row shows the "all product codes" text, which matches
        // the unfiltered list.
        productCodeSearch.DisplayText = Action.SelectedProductCode?.ItemDisplayName
            ?? LocalizableStrings.AllProductCodes;
    }

    private async Task Refresh(bool retrieveFromServer)
    {
        if (retrieveFromServer)
        {
            // The selection is cleared before fetching because the new list may not contain that
            // product code.
            Action.SelectedProductCode = null;
            await RetrieveWorkOrders();
            // The picker options are rebuilt from the new work orders so they list only the codes
            // now present.
            productCodeSearch.SetOptions(SearchOptions);
        }

        UpdateWorkOrderDisplay();
    }

    private async Task RetrieveWorkOrders()
    {
        await Adapter.ShowProgressIndicatorFor(async () =>
        {
            var wconfig = configRepository.GetUserDetails().WorkingLocationId;
            // With no working location set, nothing is fetched and the held work orders stay as
            // they were.
            if (wconfig.DoesNotHaveValue()) { return; }
            var workOrdersResponse = await workOrdersService.GetUnfulfilledWorkOrdersFor(wconfig.Value);
            // On a failed response the error is shown and the previous work orders are kept.
            if (workOrdersResponse.IsInvalid)
            {
                await Adapter.ShowErrorMessageAsync(
                    workOrdersResponse.ServerErrorOr(LocalizableStrings.ServerErrorMessage),
                    LocalizableStrings.WorkOrderRetrievalTitle);
            }
            else
            {
                Action.WorkOrders = workOrdersResponse.Data?.ToList();
            }
        }, message: LocalizableStrings.RetrieveWorkOrdersProgressMessage);
    }

    /// <summary>
    /// A new options object is built on each read, so it always reflects the current work orders
    /// and selection.
    /// </summary>
    private SearchOptions SearchOptions =>
        new SearchOptions
        {
            Label = LocalizableStrings.LabelProductCode,
            SearchPlaceholder = LocalizableStrings.PlaceholderSearchProductCode,
            SearchType = SearchType.CustomList,
            Items = GetProductCodeItems(),
            NoneItemText = LocalizableStrings.AllProductCodes,
            NoDataMessage = LocalizableStrings.NoSearchDataMessage,
            SelectedItem = Action.SelectedProductCode,
        };

    /// <summary>
    /// One entry per distinct product code Id, keeping the first work order's name and description,
    /// sorted by name; work orders with codes 5, 5 and 3 give two entries.
    /// </summary>
    private List<ISelectableItem> GetProductCodeItems() =>
        Action.WorkOrders
            .Select(wo => new ServerProductCode(
                wo.ProductCodeId,
                wo.ProductCodeName,
                wo.ProductCodeDescription))
            .DistinctBy(spc => spc.Id)
            .OrderBy(spc => spc.Name)
            .Cast<ISelectableItem>()
            .ToList();

    private void UpdateWorkOrderDisplay()
    {
        int? selectedProductCodeId = Action.SelectedProductCode?.Id;

        // With no selection every work order is shown; otherwise only those matching the code.
        // Results are sorted by priority, then product code name, then work order number.
        Adapter.WorkOrders = Action.WorkOrders
            .Where(wo => !selectedProductCodeId.HasValue || wo.ProductCodeId == selectedProductCodeId)
            .OrderBy(wo => wo.Priority)
                .ThenBy(wo => wo.ProductCodeName)
                .ThenBy(wo => wo.WorkOrderNumber)
            .ToList();
    }
}
