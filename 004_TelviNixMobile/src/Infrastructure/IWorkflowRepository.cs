/*
 * Supplies secondary workflows by type with optional options and data, per-action workflow config
 * where the sub-type may be null, and the raw dynamic workflow JSON.
 */
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.Infrastructure;

public interface IWorkflowRepository
{
    SecondaryWorkflow GetSecondaryWorkflow(SecondaryWorkflowType workflowType, IControllerOptions options = null,
        object data = null);

    ActionConfig GetWorkflowConfigFor(int actionId, ActionSubType? actionSubType);
    string ReadDynamicWorkflowJson();
}
