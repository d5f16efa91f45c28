using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Lists the order lines whose delivered or returned quantities differ from the ordered ones, as
/// the branch transfer and sort trip steps do for their loads. Each line needs a delivery
/// difference reason, kept on the action, before the step can continue.
/// </summary>
public class DeliveryItemsNotMatchingController(IDeliveryItemsNotMatchingAdapter adapter)
    : BaseActionController<IDeliveryItemsNotMatchingAdapter, DeliveryAction, DeliveryItemsNotMatchingController>(adapter)
{
    private readonly INavigationProvider navigationProvider = IoC.Resolve<INavigationProvider>();
    private List<OrderLineItem> lineItems = [];

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        var grid = Adapter.AssetGridComponent;
        grid.EditEnabled = true;
        grid.ShowActualColumn = true;
        grid.ShowReasonCode = true;
        grid.LineItemSelected = SelectReasonCode;

        // Reasons chosen earlier are kept on the action, so they are shown again.
        lineItems = Action.GetNonMatchingLineItems().ToList();
        lineItems.ForEach(l => l.ReasonCode = Action.GetReasonCode(l));

        UpdateGrid();
    }

    private async Task SelectReasonCode(OrderLineItem lineItem)
    {
        var reasonCode = await navigationProvider.ShowModalAsync<DifferenceReasonCode>(Adapter, MobileViews.SelectReasonCode,
            new ReasonCodeOptions
            {
                ReasonCodeType = DifferenceReasonCodeType.Delivery,
                ItemDisplayName = lineItem.DisplayName,
                ItemDescription = lineItem.Description,
                ReasonCode = lineItem.ReasonCode
            });

        // Closing the list keeps the line's current reason.
        if (reasonCode == null)
            return;

        lineItem.ReasonCode = reasonCode;
        Action.AddReasonCode(lineItem, reasonCode);

        UpdateGrid();
        SaveCrashRecovery();
    }

    private void UpdateGrid()
    {
        Adapter.AssetGridComponent.LineItems = lineItems;

        // Continuing needs a reason for every line that requires one.
        Adapter.CanContinue = lineItems.All(l => l.ReasonCode != null || l.IsReasonCodeNotRequired);
    }
}
