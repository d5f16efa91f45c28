/*
 * Shows the quantity picker during product entry only for products that are not service products.
 * In addition, the entry mode must allow both ship and return, or the maximum item quantity must
 * exceed 1. With no options stored, both conditions are false and the picker is hidden.
 */
using TelviNix.Mobile.UI.Controllers.Options;
using MobileViews = TelviNix.Mobile.Infrastructure.Interfaces.MobileViews;

namespace TelviNix.Mobile.Infrastructure.SecondaryWorkflows.SecondaryActions;

public class SecondaryProductEntryAction : SecondaryAction
{
    public override bool IsViewValid(SecondaryWorkflow workflow, MobileViews view)
    {
        if (view == MobileViews.SelectProductQuantity)
        {
            ProductEntryOptions options = workflow.GetData<ProductEntryOptions>(workflow.WorkflowOptionsKey);

            bool canShipReturnMode = options?.EntryMode.CanShipAndReturn() == true;
            // Example: a MaxItemQuantity of 1 without ship-and-return mode hides the picker, while
            // a value of 2 shows it.
            bool maxQuantity = options?.MaxItemQuantity > 1;

            return options?.Product?.ServiceProductCode == null && (canShipReturnMode || maxQuantity);
        }

        return true;
    }
}
