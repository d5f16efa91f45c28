/*
 * Per-workflow action that checks whether a view is valid and assembles the workflow's untyped
 * result.
 */
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Infrastructure.SecondaryWorkflows
{
    public interface ISecondaryAction
    {
        bool IsViewValid(SecondaryWorkflow workflow, MobileViews view);
        object AssembleResult(SecondaryWorkflow workflow);
    }
}
