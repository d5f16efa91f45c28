/*
 * Decides whether volume entry follows quantity entry in a delivery, based on the not-scanned
 * assets in the stored ProductEntryResult. Every other view goes to the lot-number rules of the
 * base class.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using MobileViews = TelviNix.Mobile.Infrastructure.Interfaces.MobileViews;

namespace TelviNix.Mobile.Infrastructure.SecondaryWorkflows.SecondaryActions;

public class SecondaryDeliveryEnterQuantityAction : SecondaryLotNumberAction
{
    public override bool IsViewValid(SecondaryWorkflow workflow, MobileViews view)
    {
        if (view == MobileViews.EnterNotScannedVolume)
        {
            ProductEntryResult result = workflow.GetData<ProductEntryResult>(nameof(ProductEntryResult));            
            if (result?.NotScannedEntryResult != null)
            {
                DeliveryEnterQuantityOptions options =
                    workflow.GetData<DeliveryEnterQuantityOptions>(workflow.WorkflowOptionsKey);


                // Only the first not-scanned asset marked as ship and having a quantity is read;
                // later entries do not affect the answer.
                NotScannedAssetEntry notScannedEntry = result.NotScannedEntryResult.Assets?.FirstOrDefault(r => r.IsShip && r.HasQuantity);

                if (notScannedEntry != null && notScannedEntry.IsShip)
                {
                    // When the options supply a VolumeRequired value, it decides. Otherwise the
                    // product code's delivery volume flag decides.
                    return options?.VolumeRequired ?? notScannedEntry.ProductCode.IsVolumeRequiredDuringDelivery;
                }

                return false;
            }

            // Without a not-scanned entry result, the volume view is hidden.
            return false;
        }

        return base.IsViewValid(workflow, view);
    }
}
