/*
 * Runs a workflow step in which the user matches the asset being classified to one of the current
 * delivery's order line items, or uses the button to go on without one. InitializeAsync reads the
 * step options from workflow data, sets up the adapter and filters the order's line items. The
 * filter is either an explicit product-code whitelist, optionally narrowed by owner flag, or the
 * bulk-tank, branch-transfer, empty-asset and full-product rules. Each selection must pass the
 * ranged track-number rule before it is stored under the AssetClassification_LineItem key.
 * GetResult later reads that key and copies the line item's details onto the current asset.
 */
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.UI.Controllers;

public class SelectLineItemController : BaseSecondaryWorkflowController<ISelectLineItemAdapter, SelectLineItemController>
{
    private readonly DeviceConfig deviceConfig;
    /// <summary>
    /// Not readonly: it is filled from workflow data in InitializeAsync, and the other members
    /// depend on that having run.
    /// </summary>
    private DeliveryAssetClassificationOptions options;

    private readonly RangedTrackNumRuleSpecification rangedTrackNumRuleSpecification;

    public SelectLineItemController(ISelectLineItemAdapter adapter) : base(adapter)
    {
        deviceConfig = IoC.Resolve<Infrastructure.IDeviceConfigManager>().Current;
        rangedTrackNumRuleSpecification = IoC.Resolve<RangedTrackNumRuleSpecification>();
    }

    protected override async Task InitializeAsync()
    {
        options = Workflow.GetData<DeliveryAssetClassificationOptions>(Workflow.WorkflowOptionsKey);
        var action = AppData.CurrentAction.CastAs<DeliveryAction>();

        // The owner flag is seeded into workflow data only when an initial value is supplied.
        if (options.InitialOwnerFlag != null)
        {
            Workflow.SetData("AssetClassification_OwnerFlag", options.InitialOwnerFlag);
        }

        if (action.IsBranchTransfer)
        {
            Adapter.SetNextButtonLabelToDone();
        }

        await base.InitializeAsync();

        var displayName = options.CurrentAsset?.DisplayName;

        Adapter.ViewTitle = LocalizableStrings.ViewTitleSelectExisting;
        // With no product-code whitelist any code may be chosen, so the instructions and button
        // text offer a not-listed choice instead of adding a new line item.
        Adapter.Instructions = AllowsAllProductCodes
            ? LocalizableStrings.SelectExistingInstruction.FormatUsing(displayName)
            : LocalizableStrings.SelectLineItemInstruction.FormatUsing(displayName);
        Adapter.CanContinue = false;
        Adapter.OnSelectionChanged = OnSelectionChanged;
        Adapter.ButtonText = AllowsAllProductCodes ? LocalizableStrings.ButtonNotListed : LocalizableStrings.ButtonAddNewLineItem;
        Adapter.ShowPrices = action.Order?.IsPricingRequired ?? false;
        Adapter.ShowComments = options.ShowComments;
        // The button clears the stored line item before advancing, so GetResult leaves the asset's
        // product code and line number as they were.
        Adapter.ButtonClicked = async () =>
        {
            Adapter.CanContinue = false;
            SetLineItem(null);
            await Next();
        };

        var lineItems = action.GetSelectedOrderLineItems(GetLineItemsParameters.UnsortedAssetsOnlyWithDisplayProductCode);

        if (options.LimitToProductCodeIds.HasItems())
        {
            var validProductCodeIds = options.LimitToProductCodeIds.ToArray();
            // Keeps only line items whose product code Id is in the whitelist. Items with no
            // product code drop out. The owner-flag filter applies only together with a whitelist.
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
        // Selections with no line item or no product code are ignored, leaving CanContinue and the
        // stored line item unchanged.
        if (lineItem is not { ProductCode: not null })
        {
            return;
        }

        if (TrackNumRangeIsInvalid(lineItem.ProductCode))
        {
            return;
        }

        Adapter.CanContinue = true;
        SetLineItem(lineItem);
    }

    /// <summary>
    /// An empty whitelist means every product code is allowed.
    /// </summary>
    private bool AllowsAllProductCodes => options.LimitToProductCodeIds.None();

    private bool TrackNumRangeIsInvalid(ProductCode productCode)
    {
        // Puts the candidate product code on a clone of the current asset and checks the ranged
        // track-number rule against it. On failure the rule's message is shown as a toast and
        // continuing is blocked.
        var asset = options.CurrentAsset.Clone();
        asset.ProductCode = productCode;
        if (rangedTrackNumRuleSpecification.IsSatisfiedBy(asset))
        {
            return false;
        }

        Adapter.ShowToast(rangedTrackNumRuleSpecification.ErrorMessage);
        Adapter.CanContinue = false;
        return true;
    }

    private bool IsLineItemSelectable(OrderLineItem lineItem, DeliveryAction action)
    {
        // Bulk tanks are rejected first when the options forbid them, so none of the rules below
        // can admit them.
        if (options.DisallowBulkTanks)
        {
            if (lineItem?.ProductCode?.IsBulkTank == true)
            {
                return false;
            }
        }
        
        // Otherwise an item qualifies in a branch transfer, when the device allows delivering
        // empty assets, or when its product code is full. A null line item or product code fails
        // only the last test.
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
        var createdAsset = options.CurrentAsset;

        // A bulk tank entry takes only the line number and returns at once, skipping the
        // temporary-tag rule below. Other assets take product code, owner flag and line number,
        // plus an IsShip value that is false for returns-only steps.
        if (lineItem is {})
        {
            if (createdAsset is BulkTankEntry)
            {
                createdAsset.LineNumber = lineItem.LineNumber;
                return createdAsset;
            }
            else
            {
                createdAsset.ProductCode = lineItem.ProductCode;
                createdAsset.OrderItemOwnerFlagId = lineItem.OrderItemOwnerFlag?.Id;
                createdAsset.IsShip = !options.ReturnsOnly;
                createdAsset.LineNumber = lineItem.LineNumber;
            }
        }

        if (options.HasValidReturnTemporaryTagScan)
        {
            var deliveryAction = AppData.CurrentAction as DeliveryAction;
            // If the current action is not a DeliveryAction, the lifted negation gives null and
            // the ?? true branch applies, so IsShip is cleared then as well.
            if (!deliveryAction?.IsBranchTransfer ?? true)
            {
                createdAsset.IsShip = false;
            }
        }

        return createdAsset;
    }

    protected override string GetNextLabel()
    {
        var action = AppData.CurrentAction.CastAs<DeliveryAction>();
        // Branch transfers and valid return temporary-tag scans end the flow at this step, so the
        // next button reads Done; otherwise the base label is used.
        if (action.IsBranchTransfer)
        {
            return LocalizableStrings.MenuDone;
        }

        if (options.HasValidReturnTemporaryTagScan)
        {
            return LocalizableStrings.MenuDone;
        }

        return base.GetNextLabel();
    }
}
