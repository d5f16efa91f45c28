/*
 * Hides the picker for not-scanned or hard-good product codes whenever a line item is stored under
 * AssetClassification_LineItem. The picker is shown when no line item is stored, and every other
 * view is always shown.
 */
using TelviNix.Mobile.Models;
using MobileViews = TelviNix.Mobile.Infrastructure.Interfaces.MobileViews;

namespace TelviNix.Mobile.Infrastructure.SecondaryWorkflows.SecondaryActions;

public class SecondaryClassifyDeliveryNotScannedOrHardGoodAction : SecondaryAction
{
    public override bool IsViewValid(SecondaryWorkflow workflow, MobileViews view)
    {
        if (view == MobileViews.SelectNsHgProductCodeForDelivery &&
            workflow.GetData<OrderLineItem>("AssetClassification_LineItem") != null)
        {
            return false;
        }

        return true;
    }
}
