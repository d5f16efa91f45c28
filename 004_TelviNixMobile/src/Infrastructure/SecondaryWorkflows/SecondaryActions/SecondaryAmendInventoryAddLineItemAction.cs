/*
 * Shows the two lot-number views of the amend-inventory add-line-item workflow only when lot
 * capture is enabled and the chosen product code requires lot numbers during delivery. Other views
 * are always shown.
 */
using TelviNix.Mobile.Models;
using MobileViews = TelviNix.Mobile.Infrastructure.Interfaces.MobileViews;

namespace TelviNix.Mobile.Infrastructure.SecondaryWorkflows.SecondaryActions;

public class SecondaryAmendInventoryAddLineItemAction : SecondaryAction
{
    public override bool IsViewValid(SecondaryWorkflow workflow, MobileViews view)
    {
        if (view == MobileViews.EnterLotQuantity 
            || view == MobileViews.EnterProductCodeLotNumbers
            )
        {
            ProductCode nsProductCode = workflow.GetData<ProductCode>("NsProductCode");
            HardGoodProductCode hardGoodProductCode = workflow.GetData<HardGoodProductCode>("HardGoodProductCode");
            bool lotNumberCaptureEnabled = workflow.GetData<bool>("LotNumberCaptureEnabled");

            // The NsProductCode entry wins. HardGoodProductCode is read only when NsProductCode is
            // absent, and with neither entry the requirement is false.
            bool isLotNumberRequiredDuringDelivery = nsProductCode != null
                ? nsProductCode.IsLotNumberRequiredDuringDelivery 
                : (hardGoodProductCode?.IsLotNumberRequiredDuringDelivery ?? false);

            return isLotNumberRequiredDuringDelivery && lotNumberCaptureEnabled ;
        }

        return true;
    }
}
