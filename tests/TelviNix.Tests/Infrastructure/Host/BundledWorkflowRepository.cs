using TelviNix.Mobile.Infrastructure;

namespace TelviNix.Tests.Infrastructure.Host;

/// <summary>
/// The app's workflow repository (BaseWorkflowRepository, as AndroidWorkflowRepository) reading its
/// bundled workflow files from the strings a test gives instead of the device's assets folder.
/// </summary>
public sealed class BundledWorkflowRepository(IDeviceConfigManager deviceConfigManager, string workflowJson, string secondaryJson = "[]")
    : BaseWorkflowRepository(deviceConfigManager)
{
    protected override string ReadWorkflowJson() => workflowJson;

    public override string ReadDynamicWorkflowJson() => "[]";

    protected override string ReadSecondaryWorkflowJson() => secondaryJson;
}
