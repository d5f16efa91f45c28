/*
 * Decides which views appear while an asset is classified during a delivery. It combines the
 * workflow's DeliveryAssetClassificationOptions, the current DeliveryAction from AppData, the line
 * item and classification entries stored in the workflow, and the device configuration. The
 * private helpers check whether a line item can be picked and whether the product code and owner
 * flag are already known, so that a view can be skipped when its data is already complete.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers.Options;
using MobileViews = TelviNix.Mobile.Infrastructure.Interfaces.MobileViews;

namespace TelviNix.Mobile.Infrastructure.SecondaryWorkflows.SecondaryActions;

public class SecondaryClassifyDeliveryAssetAction : SecondaryAction
{
    public override bool IsViewValid(SecondaryWorkflow workflow, MobileViews view)
    {
        // The options are read once for all branches; the same-as-last and line-item branches
        // dereference them directly, so those views need options stored under WorkflowOptionsKey.
        DeliveryAssetClassificationOptions options = workflow.GetData<DeliveryAssetClassificationOptions>(workflow.WorkflowOptionsKey);
        
        if (view == MobileViews.SameAsLastAsset)
        {
            if (options.LastAsset?.ProductCode == null)
            {
                return false;
            }

            // The options can exclude bulk tanks even when a last asset with a product code
            // exists.
            if (options.DisallowBulkTanks && options.LastAsset.ProductCode.IsBulkTank)
            {
                return false;
            }

            return true;
        }


        if (view == MobileViews.DeliverySelectNotScannedLineItem || view == MobileViews.SelectLineItem)
        {
            DeliveryAction action = AppData.CurrentAction.CastAs<DeliveryAction>();
            // Only unsorted asset line items of the current delivery are considered.
            IEnumerable<OrderLineItem> lineItems = action.GetSelectedOrderLineItems(GetLineItemsParameters.UnsortedAssetsOnly);
            
            DeviceConfig deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;

            // The view is shown when at least one line item qualifies; in a branch transfer every
            // line item qualifies.
            return lineItems != null && lineItems.Any(li =>
            {
                // branch transfers may have empty products
                return action.IsBranchTransfer || IsSelectableLineItem(li, options.DisallowBulkTanks, action, deviceConfig);
            });
        }

        if (view == MobileViews.SelectAssetProductCodeForDelivery)
        {
            // The product-code picker appears while the stored line item has no product code, and
            // also when no line item is stored.
            return workflow.GetData<OrderLineItem>("AssetClassification_LineItem")?.ProductCode == null;
        }

        if (view == MobileViews.DeliveryClassificationDetails)
        {
            // The as cast yields null when the current action is not a delivery, and the property
            // pattern below then gives false.
            DeliveryAction deliveryAction = AppData.CurrentAction as DeliveryAction;
            OrderLineItem lineItem = workflow.GetData<OrderLineItem>("AssetClassification_LineItem");

            bool isBranchTransfer = deliveryAction is
            {
                IsBranchTransfer: true
            };

            bool hasValidAmendedClassificationProductCode = lineItem?.ProductCode != null;
            
            // In a branch transfer, a line item that already has a product code and an owner flag
            // needs no details view.
            if (isBranchTransfer && hasValidAmendedClassificationProductCode && lineItem.OrderItemOwnerFlag != null)
            {
                return false;
            }

            // Complete data skips the details view, but never while the delivery direction is
            // unknown.
            if (HasCompleteClassificationData(workflow, lineItem, options))
            {
                return false;
            }

            // A valid return temporary tag scan, together with a known product code and owner,
            // skips the view even when the direction is unknown.
            if (HasValidProductCodesAndOwner(workflow, lineItem) && options is { HasValidReturnTemporaryTagScan: true })
            {
                return false;
            }
        }

        // Views not named above are shown, and so is the details view when no skip rule matched.
        return true;
    }

    private static bool IsSelectableLineItem(OrderLineItem lineItem, bool disallowBulkTanks, DeliveryAction deliveryAction, DeviceConfig deviceConfig)
    {
        // A null line item or a line item that is not an asset is never selectable.
        if(!(lineItem?.IsAssetLineItem == true))
        {
            return false;
        }

        // A line item with an empty product is selectable only if the device config allows
        // delivering empty assets or the action is a branch transfer.
        if(lineItem.ProductCode.IsEmpty && !deviceConfig.AllowDeliveryOfEmptyAssets && !deliveryAction.IsBranchTransfer)
        {
            return false;
        }

        // A bulk tank is selectable only when the options do not disallow bulk tanks.
        if (lineItem.ProductCode?.IsBulkTank ?? false)
        {
            return !disallowBulkTanks;
        }

        return true;
    }

    private static bool HasCompleteClassificationData(SecondaryWorkflow workflow, OrderLineItem lineItem, DeliveryAssetClassificationOptions options)
    {
        if (options.DeliveryDirectionUnknown)
        {
            return false;
        }

        return HasValidProductCodesAndOwner(workflow, lineItem);
    }

    private static bool HasValidProductCodesAndOwner(SecondaryWorkflow workflow, OrderLineItem lineItem)
    {
        // A stored line item decides on its own fields; the separate ProductCode and owner flag
        // entries are checked only when no line item is stored.
        if (lineItem != null)
        {
            return lineItem.ProductCode != null && lineItem.OrderItemOwnerFlag != null;
        }
        
        return workflow.GetData<ProductCode>("AssetClassification_ProductCode") != null && workflow.GetData<OrderItemOwnerFlag>("AssetClassification_OwnerFlag") != null;
    }
}
