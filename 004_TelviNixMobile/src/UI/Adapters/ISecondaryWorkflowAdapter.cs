/*
 * Base for secondary workflow steps. The controller sets the title, the next label, and async
 * hooks for next and cancel validation; SuccessAndDismiss hands a result value back.
 */
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;

namespace TelviNix.Mobile.UI.Adapters;

public interface ISecondaryWorkflowAdapter : IAdapterWithContinue
{
    void SuccessAndDismiss(object returnValue);
    SecondaryWorkflow Workflow { get; }
    Func<Task<bool>> ValidateCancelAsync { set; }
    Func<Task> Next { set; }
    string NextLabel { set; }
    string ViewTitle { set; }
    void UpdateRightNavigationBarButton(string nextLabel, bool isLastView);
}
