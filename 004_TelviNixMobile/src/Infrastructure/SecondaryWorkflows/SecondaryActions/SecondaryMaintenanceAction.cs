/*
 * Shows the lot views of the maintenance workflows only when three conditions hold: lot capture is
 * enabled, the stored hard-good product code needs lot numbers for maintenance work orders, and
 * the ship quantity is positive. Only the hard-good code is read, and every other view is always
 * shown.
 */
using TelviNix.Mobile.Models;
using MobileViews = TelviNix.Mobile.Infrastructure.Interfaces.MobileViews;

namespace TelviNix.Mobile.Infrastructure.SecondaryWorkflows.SecondaryActions;

public class SecondaryMaintenanceAction : SecondaryAction
{
    public override bool IsViewValid(SecondaryWorkflow workflow, MobileViews view)
    {
        if (view == MobileViews.EnterLotQuantity
            || view == MobileViews.EnterProductCodeLotNumbers
            )
        {
            HardGoodProductCode hardGoodProductCode = workflow.GetData<HardGoodProductCode>("HardGoodProductCode");
            bool lotNumberCaptureEnabled = workflow.GetData<bool>("LotNumberCaptureEnabled");

            decimal shipQuantity = workflow.GetData<decimal>("ShipQuantity");

            return (hardGoodProductCode?.IsLotNumberRequiredDuringMaintenanceWorkOrder ?? false) &&
                   shipQuantity > 0 && lotNumberCaptureEnabled;

        }

        return true;
    }
}
