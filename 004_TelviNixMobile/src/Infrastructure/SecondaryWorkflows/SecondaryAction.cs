/*
 * Supplies default secondary-workflow behaviour: every view counts as valid, and the result is
 * whatever the workflow holds for its current view.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Infrastructure.SecondaryWorkflows
{
    public class SecondaryAction : ISecondaryAction
    {
        public virtual bool IsViewValid(SecondaryWorkflow workflow, MobileViews view)
        {
            return true;
        }

        public virtual object AssembleResult(SecondaryWorkflow workflow)
        {
            return workflow.GetViewResult<object>(workflow.CurrentView);
        }
    }
}
