/*
 * Picks the views for adding a delivery line item by whether the stored Product is a service
 * product. Service products get only the service details view, while other products get quantity
 * entry and possibly volume entry. All remaining views go to the lot-number rules of the base
 * class.
 */
using TelviNix.Mobile.Models;
using MobileViews = TelviNix.Mobile.Infrastructure.Interfaces.MobileViews;

namespace TelviNix.Mobile.Infrastructure.SecondaryWorkflows.SecondaryActions;

public class SecondaryDeliveryAddLineItemAction : SecondaryLotNumberAction
{
    public override bool IsViewValid(SecondaryWorkflow workflow, MobileViews view)
    {
        // A missing Product counts as a non-service product, so quantity entry is shown.
        if (view == MobileViews.DeliveryEnterQuantity)
        {
            return workflow.GetData<Product>("Product")?.ServiceProductCode == null;
        }

        if (view == MobileViews.EnterNotScannedVolume)
        {
            Product product = workflow.GetData<Product>("Product");

            if (product?.ServiceProductCode != null)
            {
                return false;
            }

            decimal shipQuantity = workflow.GetData<decimal>("ShipQuantity");
            // Volume needs a product code that requires volume during delivery and a positive ship
            // quantity; for example, a ship quantity of 0 hides the view.
            return product?.ProductCode != null && shipQuantity > 0 && product.ProductCode.IsVolumeRequiredDuringDelivery;
        }

        if (view == MobileViews.EnterDeliveryServiceItemDetails)
        {
            return workflow.GetData<Product>("Product")?.ServiceProductCode != null;
        }
        
        return base.IsViewValid(workflow, view);
    }
}
