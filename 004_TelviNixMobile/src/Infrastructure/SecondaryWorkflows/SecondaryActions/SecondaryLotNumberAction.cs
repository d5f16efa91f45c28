/*
 * Base class for secondary actions that may collect lot numbers. The lot quantity and lot number
 * views are shown only when CollectsLotNumbers finds three things: lot capture enabled, a lot
 * requirement for the kind of action now running, and a quantity to record lots for. Subclasses
 * handle their own views and pass the rest to this IsViewValid.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers.Options;
using MobileViews = TelviNix.Mobile.Infrastructure.Interfaces.MobileViews;

namespace TelviNix.Mobile.Infrastructure.SecondaryWorkflows.SecondaryActions;

public abstract class SecondaryLotNumberAction : SecondaryAction
{
    public override bool IsViewValid(SecondaryWorkflow workflow, MobileViews view)
    {
        if (view == MobileViews.EnterLotQuantity
            || view == MobileViews.EnterProductCodeLotNumbers
            )
        {
            return CollectsLotNumbers(workflow);
        }

        return true;
    }

    /// <summary>
    /// Service products never collect lot numbers, whatever the other settings are.
    /// </summary>
    private static bool CollectsLotNumbers(SecondaryWorkflow workflow)
    {
        bool serviceProductCode = workflow.GetData<Product>("Product")?.ServiceProductCode != null;

        if (serviceProductCode)
        {
            return false;
        }

        bool lotNumberCaptureEnabled = workflow.GetData<bool>("LotNumberCaptureEnabled");
        ProductCode productCode = workflow.GetData<ProductCode>("NsProductCode");
        HardGoodProductCode hardGoodProductCode = workflow.GetData<HardGoodProductCode>("HardGoodProductCode");

        bool lotNumberRequiredDuringAction = false;

        // The type of the current action picks the requirement flag: load, delivery, pick for sort
        // trips, or unload. Branch transfers use the delivery flag, and any other action leaves
        // the requirement false.
        if (AppData.CurrentAction is LoadTruckAction)
        {
            // NsProductCode wins over HardGoodProductCode through the ?? chain, and with neither
            // entry stored the requirement is false.
            lotNumberRequiredDuringAction = productCode?.IsLotNumberRequiredDuringLoad ?? hardGoodProductCode?.IsLotNumberRequiredDuringLoad ?? false;
        }
        else if (AppData.CurrentAction is DeliveryAction)
        {
            // Deliveries also need the paperless delivery feature enabled in the device
            // configuration.
            lotNumberRequiredDuringAction = IoC.Resolve<IDeviceConfigManager>().Current.IsPaperlessDeliveryFeatureEnabled &&
                (productCode?.IsLotNumberRequiredDuringDelivery ?? hardGoodProductCode?.IsLotNumberRequiredDuringDelivery ?? false);
        }
        else if (AppData.CurrentAction is BaseBranchTransferAction)
        {
            lotNumberRequiredDuringAction = productCode?.IsLotNumberRequiredDuringDelivery ?? hardGoodProductCode?.IsLotNumberRequiredDuringDelivery ?? false;
        }
        else if (AppData.CurrentAction is SortTripAction)
        {
            lotNumberRequiredDuringAction = productCode?.IsLotNumberRequiredDuringPick ?? hardGoodProductCode?.IsLotNumberRequiredDuringPick ?? false;
        }
        else if (AppData.CurrentAction is UnloadTruckAction)
        {
            lotNumberRequiredDuringAction = productCode?.IsLotNumberRequiredDuringUnload ?? hardGoodProductCode?.IsLotNumberRequiredDuringUnload ?? false;
        }

        bool lotNumberCaptureRequired = lotNumberRequiredDuringAction && lotNumberCaptureEnabled;

        bool hasShipQuantity = workflow.GetData<decimal>("ShipQuantity") > 0;

        decimal notScannedQuantity = workflow.GetData<decimal>("NotScannedQuantity");
        
        // Missing options, or options of another type, count as zero quantity from other line
        // items.
        bool hasOtherLineItemQuantity = (workflow.GetData<IControllerOptions>(workflow.WorkflowOptionsKey) as SelectProductForLoadOptions ?? new SelectProductForLoadOptions()).QuantityFromOtherLineItems > 0;

        if (lotNumberCaptureRequired)
        {
            // Example: ship quantity 3 with not-scanned quantity 0 and no other line items gives
            // false. A not-scanned quantity of 2 gives true, and a positive quantity from other
            // line items alone also gives true.
            return (hasShipQuantity && notScannedQuantity > 0) ||
                           hasOtherLineItemQuantity;
        }

        return false;
    }
}
