using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Lists the lines whose entered quantity differs from the ordered one. Each line needs a
/// difference reason code, kept on the action, before the step can continue.
/// </summary>
public abstract class BaseItemsNotMatchingController<TAction, T> : BaseActionController<IBaseItemsNotMatchingAdapter, TAction, T>
    where TAction : class, IItemsNotMatchingAction
    where T : BaseItemsNotMatchingController<TAction, T>
{
    private readonly INavigationProvider navigationProvider;
    private List<LoadLineItem> lineItems;

    protected BaseItemsNotMatchingController(IBaseItemsNotMatchingAdapter adapter) : base(adapter)
    {
        navigationProvider = IoC.Resolve<INavigationProvider>();
    }

    protected abstract Task<IEnumerable<LoadLineItem>> GetNonMatchingLines();

    protected abstract DifferenceReasonCodeType ReasonCodeType { get; }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        var grid = Adapter.LoadItemsGridComponent;
        grid.EditEnabled = true;
        grid.SwipeEnabled = false;
        grid.ShowReasonCode = true;
        grid.LineItemSelected = SelectReasonCode;

        await LoadLines();
    }

    protected override async Task OnNetworkConnected()
    {
        await base.OnNetworkConnected();

        // Lines that could not be fetched while offline are fetched once the network is back.
        if (lineItems == null)
        {
            await LoadLines();
        }
    }

    private async Task LoadLines()
    {
        var lines = await Adapter.ShowProgressIndicatorFor(async () => await GetNonMatchingLines());
        lineItems = lines?.ToList();

        // Reason codes chosen earlier are kept on the action, so they are shown again.
        lineItems?.ForEach(l => l.ReasonCode = l.IsAssetLineItem
            ? Action.GetReasonCode(l.ProductCode)
            : Action.GetReasonCode(l.HardGoodProductCode));

        UpdateGrid();
    }

    private async Task SelectReasonCode(LoadLineItem lineItem)
    {
        var reasonCode = await navigationProvider.ShowModalAsync<DifferenceReasonCode>(Adapter, MobileViews.SelectReasonCode,
            new ReasonCodeOptions
            {
                ReasonCodeType = ReasonCodeType,
                ItemDisplayName = lineItem.DisplayName,
                ItemDescription = lineItem.Description,
                ReasonCode = lineItem.ReasonCode
            });

        // Closing the list keeps the line's current reason.
        if (reasonCode == null)
            return;

        lineItem.ReasonCode = reasonCode;

        if (lineItem.IsAssetLineItem)
            Action.AddReasonCode(lineItem.ProductCode, reasonCode);
        else
            Action.AddReasonCode(lineItem.HardGoodProductCode, reasonCode);

        UpdateGrid();
        SaveCrashRecovery();
    }

    private void UpdateGrid()
    {
        var grid = Adapter.LoadItemsGridComponent;
        var lines = lineItems ?? new List<LoadLineItem>();

        grid.LineItems = lines;
        grid.OrderedTotal = lines.Sum(l => l.OrderedQuantity);
        grid.ActualTotal = lines.Sum(l => l.ActualQuantity);

        // Continuing needs the lines and a reason for every line that requires one.
        Adapter.CanContinue = lineItems != null && lines.All(l => l.ReasonCode != null || l.IsReasonCodeNotRequired);
    }
}
