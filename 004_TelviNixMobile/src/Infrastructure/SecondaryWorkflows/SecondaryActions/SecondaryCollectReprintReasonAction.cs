/*
 * Shows the reprint reason details view only when the chosen lot label reprint reason is flagged
 * as the other reason. A missing reason hides it, and every other view is always shown.
 */
using TelviNix.Mobile.Models;
using MobileViews = TelviNix.Mobile.Infrastructure.Interfaces.MobileViews;

namespace TelviNix.Mobile.Infrastructure.SecondaryWorkflows.SecondaryActions;

public class SecondaryCollectReprintReasonAction : SecondaryAction
{
    public override bool IsViewValid(SecondaryWorkflow workflow, MobileViews view)
    {
        if (view == MobileViews.EnterReprintReasonDetails)
        {
            LotLabelReprintReason label = workflow.GetData<LotLabelReprintReason>("LotLabelReprintReason");
            return label?.IsOtherReason == true;
        }

        return true;
    }
}
