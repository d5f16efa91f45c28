using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

/// <summary>
/// Workflow step that picks the order line item for a not-scanned asset and returns the asset with
/// that line's number.
/// </summary>
public class SelectNotScannedLineItemController : BaseSecondaryWorkflowController<ISelectNotScannedLineItemAdapter, SelectNotScannedLineItemController>
{
    private readonly DeviceConfig deviceConfig;
    private NotScannedAssetClassificationOptions options;

    public SelectNotScannedLineItemController(ISelectNotScannedLineItemAdapter adapter) : base(adapter)
    {
        deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
    }

    protected override async Task InitializeAsync()
    {
        options = Workflow.GetData<NotScannedAssetClassificationOptions>(Workflow.WorkflowOptionsKey);
        var action = AppData.CurrentAction.CastAs<DeliveryAction>();

        await base.InitializeAsync();

        var displayName = options.CurrentNSAsset?.DisplayName;

        Adapter.ViewTitle = LocalizableStrings.ViewTitleSelectExisting;
        Adapter.Instructions = AllowsAllProductCodes
            ? LocalizableStrings.SelectExistingInstruction.FormatUsing(displayName)
            : LocalizableStrings.SelectLineItemInstruction.FormatUsing(displayName);
        Adapter.CanContinue = false;
        Adapter.OnSelectionChanged = OnSelectionChanged;
        Adapter.ButtonText = AllowsAllProductCodes ? LocalizableStrings.ButtonNotListed : LocalizableStrings.ButtonAddNewLineItem;
        Adapter.ShowComments = options.ShowComments;
        // The extra button clears any stored line item and advances, so the asset comes back
        // without a line number.
        Adapter.ButtonClicked = async () =>
        {
            Adapter.CanContinue = false;
            SetLineItem(null);
            await Next();
        };

        var lineItems = action.GetSelectedOrderLineItems(GetLineItemsParameters.UnsortedAssetsOnlyWithDisplayProductCode);

        // With an explicit product code list, only those codes, and optionally one owner flag, are
        // offered; otherwise the full/empty rule applies.
        if (options.LimitToProductCodeIds.HasItems())
        {
            var validProductCodeIds = options.LimitToProductCodeIds.ToArray();
            lineItems = lineItems.Where(li => li.ProductCode is { } productCode && productCode.Id.In(validProductCodeIds));

            if (options.LimitToOwnerFlagId.HasValue)
            {
                lineItems = lineItems.Where(li => li.OrderItemOwnerFlag?.Id == options.LimitToOwnerFlagId);
            }
        }
        else
        {
            lineItems = lineItems.Where(li => IsLineItemSelectable(li, action));
        }

        Adapter.LineItems = lineItems;
    }

    private void OnSelectionChanged()
    {
        var lineItem = Adapter.SelectedLineItem;
        // A line item with no product code is ignored, and the earlier choice stays stored.
        if (lineItem is not { ProductCode: not null })
        {
            return;
        }

        Adapter.CanContinue = true;
        SetLineItem(lineItem);
    }

    private bool AllowsAllProductCodes => options.LimitToProductCodeIds.None();

    private bool IsLineItemSelectable(OrderLineItem lineItem, DeliveryAction action)
    {
        // Empty assets are offered only on branch transfers or when the device config allows them.
        return action.IsBranchTransfer ||
               deviceConfig.AllowDeliveryOfEmptyAssets ||
               (lineItem?.ProductCode?.IsFull == true);
    }

    private void SetLineItem(OrderLineItem lineItem)
    {
        Workflow.SetData("AssetClassification_LineItem", lineItem);
    }

    protected override object GetResult()
    {
        var lineItem = Workflow.GetData<OrderLineItem>("AssetClassification_LineItem");
        var notScannedAsset = options.CurrentNSAsset;

        if (lineItem is { })
        {
            notScannedAsset.LineNumber = lineItem.LineNumber;
        }

        return notScannedAsset;
    }
}
