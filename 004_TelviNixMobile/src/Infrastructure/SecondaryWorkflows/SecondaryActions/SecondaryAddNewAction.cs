/*
 * Decides which views of the add-new secondary workflow are shown, using data stored in the
 * workflow and the device's owner-holder setting. Views other than the two checked here are always
 * shown.
 */
using TelviNix.Mobile.Models;
using MobileViews = TelviNix.Mobile.Infrastructure.Interfaces.MobileViews;

namespace TelviNix.Mobile.Infrastructure.SecondaryWorkflows.SecondaryActions;

public class SecondaryAddNewAction : SecondaryAction
{
    public override bool IsViewValid(SecondaryWorkflow workflow, MobileViews view)
    {
        if (view == MobileViews.SecondarySelectProductCode)
        {
            SecondaryAddNewRequest request = workflow.GetData<SecondaryAddNewRequest>(workflow.WorkflowDataKey);
            ProductCode productCode = workflow.GetData<ProductCode>(nameof(ProductCode));
            // The view is skipped only when the request already has a valid product code and a
            // ProductCode entry is stored. A missing request or a missing stored code keeps the
            // view.
            return !(request?.ProductCode != null && request.ProductCode.IsValid) || productCode == null;
        }

        if (view == MobileViews.SecondarySelectOwnedByHolder)
        {
            // When the device setting disables owner selection, the view is skipped whatever
            // ownership is stored.
            if (IoC.Resolve<IDeviceConfigManager>().Current.OwnerHolderSetting == OwnedByCustomerType.Disabled)
            {
                return false;
            }

            Ownership ownership = workflow.GetData<Ownership>(SecondaryWorkflow.OwnershipDataKey);

            return ownership != null && ownership.OwnershipTypeId == OwnershipTypes.CustomerOwned;
        }

        return true;
    }
}
